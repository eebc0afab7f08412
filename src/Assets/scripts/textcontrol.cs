/*
 * Shows how many colliders a cube currently holds, as a world-space label that follows the label's
 * original parent and turns away from the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class textcontrol : MonoBehaviour
{
    private Transform maincam;
    private Transform WScanvas;
    private Transform unit;

    public Vector3 offset = new Vector3(0f, 0f, 0f);
    public CollisionCount collisioncheck;
    private Text _text;
    private int balls;

    void Start()
    {
        maincam = Camera.main.transform;
        unit = transform.parent;
        WScanvas = GameObject.Find("WSCanvas").transform;
        transform.SetParent(WScanvas);
        _text = GetComponent<Text>();

    }

    void Update()
    {
        // balls is reset each frame and counted by walking collidedObjects, so the text equals
        // that set's current size.
        balls = 0;
        transform.rotation = Quaternion.LookRotation(transform.position - maincam.transform.position);
        transform.position = unit.position + offset;
        foreach (Collider col in collisioncheck.collidedObjects)
        {
            balls++;
        }
        _text.text = balls.ToString();
    }
}
