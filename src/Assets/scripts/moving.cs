/*
 * Moves the balls of a selected cube one by one along two rows of cubes and decides whether the
 * turn goes on. A second left-click on the same cube starts movingballs. movingballs records the
 * starter cube, places each ball, saves where the last one landed in lastX and lastZ, then sets
 * finished. The next Update then runs checkturns on that landing spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class moving : MonoBehaviour
{
    private HashSet<string> player1 = new HashSet<string>{
    "P1.1 CD", "P1.2 CD", "P1.3 CD", "P1.4 CD", "P1.5 CD", "P1.6 CD" // Add more names as needed
    };

    private HashSet<string> player2 = new HashSet<string>{
    "P2.1 CD", "P2.2 CD", "P2.3 CD", "P2.4 CD", "P2.5 CD", "P2.6 CD" // Add more names as needed
    };

    private bool white;
    private bool black;

    /// <summary>
    /// i is the running x distance from a ball to its target. It rises by 2 along the z = 0 row,
    /// falls by 2 along the z = -2 row, and is reset after each move.
    /// </summary>
    private int i;
    public float moveDelay;
    public int starterCount;

    public float lastX = 999;
    public int lastZ = 999;

    private bool moved;
    private bool finished;

    void Start()
    {
    }

    private IEnumerator movingballs(GameObject cube)
    {
        CollisionCount coll = cube.GetComponent<CollisionCount>();
        // The set is copied because moving a ball out of the trigger can change collidedObjects
        // while it is being looped over.
        List<Collider> colList = new List<Collider>(coll.collidedObjects);
        moved = true;

        // Only the first cube moved in a turn becomes the starter; starterCount goes back to 0
        // when a turn ends.
        if (starterCount == 0)
        {
            starterCount++;
            coll.startname = cube.name;
            Debug.Log("starter cube is: " + cube.name);
        }

        foreach (Collider col in colList)
        {
            if (col.CompareTag("Ball"))
            {
                Vector3 BallPosition = col.transform.position;

                // Trace for a start cube at x = -4, z = 0 holding four balls. The third branch
                // runs three times, i becomes 2, 4 and 6, and the balls land at x = -6, -8 and -10
                // on z = 0. For the fourth ball x - i is -10, so the second branch sends it to x =
                // -10, z = -2.
                if (BallPosition.x - i >= -0.6 && black == false)
                {
                    white = false;
                    black = true;

                    // For a start cube at x = 0 on the z = 0 row, i becomes 2, so the first ball
                    // goes to x = -2 rather than back to x = 0.
                    if (BallPosition.z >= -0.6 && BallPosition.x - i >= -0.6 && i == 0)
                    {
                        i += 2;
                    }

                    col.transform.position = new Vector3(BallPosition.x - i, BallPosition.y + 1, 0);
                    lastX = BallPosition.x - i;
                    lastZ = 0;
                    yield return new WaitForSeconds(moveDelay);
                }
                else if (BallPosition.x - i <= -9 && white == false || BallPosition.z <= -1 && black == false && white == false)
                {
                    if (BallPosition.z <= -1 && BallPosition.x - i <= -9 && black == true)
                    {
                        i += 2;
                    }
                    // A ball starting on the z = -2 row lowers i, so that row runs toward higher
                    // x. A cube at x = -4, z = -2 sends its first ball to x = -2.
                    if (BallPosition.z <= -1)
                    {
                        i -= 2;
                    }
                    white = true;
                    black = false;
                    col.transform.position = new Vector3(BallPosition.x - i, BallPosition.y + 1, -2);
                    lastX = BallPosition.x - i;
                    lastZ = -2;

                    yield return new WaitForSeconds(moveDelay);
                }
                else if (BallPosition.x - i >= -9 && white == false || black == true)
                {
                    i += 2;
                    col.transform.position = new Vector3(BallPosition.x - i, BallPosition.y + 1, 0);
                    lastX = BallPosition.x - i;
                    lastZ = 0;
                    yield return new WaitForSeconds(moveDelay);
                }
                else if (white == true)
                {
                    i -= 2;
                    col.transform.position = new Vector3(BallPosition.x - i, BallPosition.y + 1, -2);
                    lastX = BallPosition.x - i;
                    lastZ = -2;
                    yield return new WaitForSeconds(moveDelay);
                }
            }
        }
        // Resets for the next move, re-enables clicks, and sets finished so the next Update runs
        // checkturns.
        i = 0;
        black = false;
        white = false;
        coll.ReadyToMove = false;
        moved = false;
        finished = true;
    }

    private IEnumerator checkturns()
    {
        GameObject[] cubes = GameObject.FindGameObjectsWithTag("Cube");
        // The landing x is matched against both floor and ceiling, so a ball resting slightly off
        // a whole number still finds its cube. For lastX = -6.1 these are -7 and -6.
        int pxint = (int)Math.Floor(lastX);
        int pxceil = (int)Math.Ceiling(lastX);

        foreach (GameObject cube in cubes)
        {
            CollisionCount collision = cube.GetComponent<CollisionCount>();


            if ((cube.transform.position.x == pxint && cube.transform.position.z == lastZ) || (cube.transform.position.x == pxceil && cube.transform.position.z == lastZ))
            {
                // A count of one ends the turn and leaves endturn for turns.cs to pick up.
                // Otherwise the matching cube keeps turn and gets endcycle, so its balls can be
                // moved next while every other cube loses turn.
                if (collision.collidedObjects.Count == 1)
                {
                    Debug.Log("End of Turn");
                    collision.turn = false;
                    collision.endcycle = false;
                    collision.endturn = true;
                    starterCount = 0;
                }
                else
                {
                    collision.turn = true;
                    collision.endcycle = true;
                }
            }
            else
            {
                collision.turn = false;
                collision.endcycle = false;
            }
        }
        finished = false;
        yield return null;
    }
    void Update()
    {
        GameObject[] cubes = GameObject.FindGameObjectsWithTag("Cube");
        if (finished)
        {
            StartCoroutine(checkturns());
        }
        foreach (GameObject cube in cubes)
        {
            CollisionCount collision = cube.GetComponent<CollisionCount>();

            bool leftClick = Input.GetMouseButtonDown(0);
            bool rightClick = Input.GetMouseButtonDown(1);

            if ((leftClick && moved == false && collision.turn) || (rightClick && moved == false && collision.turn))
            {


                RaycastHit hit;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    if ((hit.collider.gameObject == cube.gameObject && collision.collidedObjects.Count != 0) && leftClick)
                    {
                        // The first left-click selects the cube; a second click while it is still
                        // ReadyToMove starts the move. moved blocks further clicks until that move
                        // finishes.
                        if (collision.ReadyToMove)
                        {
                            StartCoroutine(movingballs(cube));
                        }
                        collision.ReadyToMove = true;
                        collision.AwaitingScore = false;
                    }
                }
            }
        }
    }
}
