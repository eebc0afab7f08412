/*
 * Hands the turn to the other player after a cube raises endturn. Each frame CheckTurns scans the
 * cubes tagged "Cube". For a cube with endturn set, it looks for a cube whose startname is a
 * player1 or player2 cube name and clears that name. SetTurn then leaves turn true only on the
 * opposing player's cubes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class turns : MonoBehaviour
{
    private HashSet<string> player1 = new HashSet<string>
    {
        "P1.1 CD", "P1.2 CD", "P1.3 CD", "P1.4 CD", "P1.5 CD", "P1.6 CD"
    };

    private HashSet<string> player2 = new HashSet<string>
    {
        "P2.1 CD", "P2.2 CD", "P2.3 CD", "P2.4 CD", "P2.5 CD", "P2.6 CD"
    };

    private bool checking;

    void Update()
    {
        // The coroutine body finishes inside StartCoroutine, because checking is reset before its
        // only yield, so a new check runs every frame.
        if (!checking)
        {
            StartCoroutine(CheckTurns());
        }
    }

    private IEnumerator CheckTurns()
    {
        checking = true;
        GameObject[] cubes = GameObject.FindGameObjectsWithTag("Cube");

        foreach (GameObject cube in cubes)
        {
            CollisionCount collision = cube.GetComponent<CollisionCount>();

            if (collision.endturn)
            {
                collision.endturn = false;

                // Only the first cube with a recognised startname is used. If none has one,
                // endturn is cleared and turns stay as they are.
                foreach (GameObject other in cubes)
                {
                    CollisionCount col = other.GetComponent<CollisionCount>();

                    if (player1.Contains(col.startname))
                    {
                        col.startname = "";
                        Debug.Log("white turn");
                        SetTurn(cubes, player2);
                        break;
                    }
                    else if (player2.Contains(col.startname))
                    {
                        col.startname = "";
                        Debug.Log("black turn");
                        SetTurn(cubes, player1);
                        break;
                    }
                }
            }
        }

        checking = false;
        yield return null;
    }

    private void SetTurn(GameObject[] cubes, HashSet<string> player)
    {
        foreach (GameObject cube in cubes)
        {
            CollisionCount collision = cube.GetComponent<CollisionCount>();
            // Example: after a startname of "P1.3 CD", turn becomes true for the six P2 cubes and
            // false for every other tagged cube.
            collision.turn = player.Contains(cube.name);
        }
    }
}
