/*
 * Picks the cube's material each frame from its CollisionCount flags, checked in priority order:
 * ReadyToMove, AwaitingScore, endcycle, scoring, then the default.
 */
using UnityEngine;

public class color : MonoBehaviour
{
    public Material picked;
    public Material defualt;
    public Material point;
    public Material cpoint;
    public CollisionCount collisioncheck;
    public Material end_of_cycle;
    private Renderer rend;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }
    void Update()
    {
        if (collisioncheck.ReadyToMove)
        {
            rend.material = picked;
        }
        else if (collisioncheck.AwaitingScore)
        {
            rend.material = cpoint;
        }
        else if (collisioncheck.endcycle)
        {
            rend.material = end_of_cycle;
        }
        else if (collisioncheck.scoring)
        {
            rend.material = point;
        }
        else
        {
            rend.material = defualt;
        }
    }

}
