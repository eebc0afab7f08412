/*
 * Keeps a world-space text label beside its original parent and turned away from the main camera.
 * Each frame it shows score.total2 after "white: ".
 */
using UnityEngine;
using UnityEngine.UI;


public class WhiteScoreLabel : MonoBehaviour
{
    private Transform maincam;
    private Transform WScanvas;
    private Transform unit;

    public Vector3 offset = new Vector3(0f, 0f, 0f);
    public score score;
    private Text _text;
    void Start()
    {
        maincam = Camera.main.transform;
        // The parent is cached before SetParent moves the label under the "WSCanvas" object, so
        // Update can keep following it.
        unit = transform.parent;
        WScanvas = GameObject.Find("WSCanvas").transform;
        transform.SetParent(WScanvas);
        _text = GetComponent<Text>();


    }

    void Update()
    {
        transform.rotation = Quaternion.LookRotation(transform.position - maincam.transform.position);
        transform.position = unit.position + offset;
        _text.text = "white: " + score.total2.ToString();
    }
}
