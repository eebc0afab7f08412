/*
 * Plays typed clicks through the scene that scene.Build makes and checks the text scene.Show
 * returns, which is one line a pit (name, label count, material name) and then the score line.
 * Play rebuilds the scene on every call, because Build resets the engine, so each call starts from
 * a fresh board and replays its clicks in order. Each click runs frames until nothing waits.
 * Debug.Log output goes to the log field, which gathers every Play of one test, so checks on its
 * end read only the last Play's messages.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays clicks on the scene that the start builds, as typed to it, and reads what it shows.
public class GameTests
{
    readonly StringWriter log = new StringWriter();

    string[] Play(params string[] clicks)
    {
        // Console.SetOut is process-wide, so pointing it at this writer lets messages such as turn
        // changes be read back.
        Console.SetOut(log);
        scene.Build();
        foreach (string click in clicks) scene.Click(click);
        return scene.Show().Split('\n');
    }

    // Both left clicks of a sowing from each pit in turn.
    static string[] Sow(params string[] pits) => pits.SelectMany(p => new[] { "left " + p, "left " + p }).ToArray();

    [Fact]
    public void Spawning_fills_every_pit_with_four_and_scores_start_at_nought()
    {
        string[] board = Play();
        foreach (string row in new[] { "P1", "P2" })
            for (int n = 1; n <= 6; n++) Assert.Contains(row + "." + n + " CD 4 defualt", board);
        // Index 12 comes after the twelve pit lines, two rows of six.
        Assert.Equal("black: 0 white: 0", board[12]);
    }

    [Fact]
    public void A_left_click_picks_a_pit_and_a_click_elsewhere_drops_it()
    {
        Assert.Contains("P1.3 CD 4 picked", Play("left P1.3 CD"));
        string[] board = Play("left P1.3 CD", "left P1.4 CD");
        Assert.Contains("P1.3 CD 4 defualt", board);
        Assert.Contains("P1.4 CD 4 picked", board);
        Assert.Contains("P1.4 CD 4 defualt", Play("left P1.4 CD", "left nowhere"));
    }

    [Fact]
    public void A_second_click_sows_the_balls_one_a_pit_along_blacks_row_on_to_whites()
    {
        // The four balls from P1.3 fall one each on P1.4, P1.5 and P1.6, then wrap to P2.6, which
        // takes the last and is marked end_of_cycle. P1.2 and P2.5 stay at 4.
        string[] board = Play(Sow("P1.3 CD"));
        Assert.Contains("starter cube is: P1.3 CD", log.ToString());
        foreach (string pit in new[] { "P1.2 CD 4 defualt", "P1.3 CD 0 defualt", "P1.4 CD 5 defualt", "P1.5 CD 5 defualt", "P1.6 CD 5 defualt", "P2.6 CD 5 end_of_cycle", "P2.5 CD 4 defualt" })
            Assert.Contains(pit, board);
    }

    [Fact]
    public void Sowing_goes_on_from_an_occupied_pit_and_hands_the_turn_over_at_an_empty_one()
    {
        string[] board = Play(Sow("P1.3 CD").Append("left P1.1 CD").ToArray());
        Assert.Contains("P2.6 CD 5 end_of_cycle", board);
        Assert.Contains("P1.1 CD 4 defualt", board);

        string[] moves = Sow("P1.3 CD", "P2.6 CD", "P2.1 CD", "P1.5 CD", "P2.2 CD");
        board = Play(moves);
        // The log holds both Plays of this test, so only its tail shows how the last one ended.
        Assert.EndsWith("End of Turn\nwhite turn\n", log.ToString().ReplaceLineEndings("\n"));
        Assert.Contains("P1.5 CD 1 defualt", board);

        // Once the turn has passed to white, sowing from black's P1.2 must leave the board exactly
        // as it was.
        Assert.Equal(board, Play(moves.Concat(Sow("P1.2 CD")).ToArray()));
        Assert.Contains("P2.3 CD 6 picked", Play(moves.Append("left P2.3 CD").ToArray()));
    }

    [Fact]
    public void A_sowing_from_whites_row_wraps_on_to_blacks()
    {
        // This is the wrap the other way: P2.2's four go to P2.1, then P1.1, P1.2 and P1.3, which
        // takes the last.
        string[] board = Play(Sow("P2.2 CD"));
        foreach (string pit in new[] { "P2.2 CD 0 defualt", "P2.1 CD 5 defualt", "P1.1 CD 5 defualt", "P1.2 CD 5 defualt", "P1.3 CD 5 end_of_cycle", "P1.4 CD 4 defualt" })
            Assert.Contains(pit, board);
    }

    [Fact]
    public void A_pit_emptied_and_back_to_four_goes_to_its_owner_whoever_clicks_it()
    {
        string[] moves = Sow("P1.4 CD", "P2.5 CD", "P1.1 CD", "P1.6 CD", "P2.1 CD", "P2.6 CD", "P1.1 CD", "P1.3 CD", "P2.3 CD", "P1.6 CD", "P2.4 CD");
        Assert.Contains("P2.5 CD 4 point", Play(moves));
        Assert.EndsWith("black turn\n", log.ToString().ReplaceLineEndings("\n"));
        Assert.Contains("P2.5 CD 4 cpoint", Play(moves.Append("right P2.5 CD").ToArray()));
        string[] board = Play(moves.Concat(new[] { "right P2.5 CD", "right P2.5 CD" }).ToArray());
        Assert.Contains("P2.5 CD 0 defualt", board);
        Assert.Equal("black: 0 white: 4", board[12]);
        // The prefab lies at z 10, so only balls moved to this spot and shrunk to 0.5 are counted.
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Ball").Count(b =>
            b.transform.position.x == -8 && b.transform.position.z == -6 && b.transform.localScale.x == 0.5f));
    }

    [Fact]
    public void The_sower_takes_the_four_where_its_last_ball_fell_and_the_turn_passes()
    {
        string[] moves = Sow("P1.1 CD", "P1.5 CD", "P2.3 CD", "P1.3 CD", "P2.4 CD", "P2.1 CD", "P1.6 CD");
        Assert.Contains("P1.1 CD 4 end_of_cycle", Play(moves));
        string[] board = Play(moves.Concat(new[] { "right P1.1 CD", "right P1.1 CD" }).ToArray());
        Assert.EndsWith("End of Turn + points\nblack turn\n", log.ToString().ReplaceLineEndings("\n"));
        Assert.Contains("P1.1 CD 0 defualt", board);
        Assert.Equal("black: 0 white: 4", board[12]);
    }

    [Fact]
    public void A_four_never_emptied_is_marked_but_not_taken()
    {
        // P1.3 has held four since spawning and was never emptied, so two right clicks mark it
        // cpoint yet leave both scores at nought.
        string[] board = Play("right P1.3 CD", "right P1.3 CD");
        Assert.Contains("P1.3 CD 4 cpoint", board);
        Assert.Equal("black: 0 white: 0", board[12]);
    }

    [Fact]
    public void Nothing_is_taken_while_a_relay_pit_waits_but_from_it()
    {
        string[] moves = Sow("P1.1 CD", "P1.5 CD", "P2.3 CD", "P1.3 CD", "P2.4 CD", "P2.2 CD", "P1.5 CD", "P2.6 CD");
        string[] board = Play(moves.Concat(new[] { "right P1.1 CD", "right P1.1 CD" }).ToArray());
        Assert.Contains("P1.1 CD 4 point", board);
        Assert.Contains("P1.2 CD 9 end_of_cycle", board);
        Assert.Equal("black: 0 white: 0", board[12]);
    }
}
