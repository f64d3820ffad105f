using UnityEngine;

public class Particles : MonoBehaviour
{
    public float x;
    public float y=-1;

    private void Start()
    {
    }


    // Update is called once per frame
    private void Update ()
    {
        // Physics.gravity is global to every rigidbody. Setting it every frame applies inspector
        // edits live.
        Physics.gravity = new Vector3(x,y,0);
    }
}
