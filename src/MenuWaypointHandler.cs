/*
 * When a collider tagged "FinalPoint" enters this trigger, stops the spline movement and switches
 * the Animator to idle. After a four-second delay, it shows the canvas and freezes every
 * AnimationRandom object.
 */
using UnityEngine;
using SWS;

public class MenuWaypointHandler : MonoBehaviour
{

	public GameObject enemies;
    public Canvas canvas;


    private void OnTriggerEnter(Collider collider)
    {
        print(collider.gameObject.tag);
        
        if (collider.gameObject.tag == "FinalPoint")
        {
            transform.GetComponent<Animator>().SetBool("Run", false);
            transform.GetComponent<Animator>().SetBool("Idle", true);

            transform.GetComponent<splineMove>().enabled = false;

            Invoke("CanvasOn", 4f);
        }
      
    }

    private void CanvasOn()
    {
        
        canvas.gameObject.SetActive(true);

        AnimationRandom[] randomAnimations = GameObject.FindObjectsOfType<AnimationRandom>();

        foreach (var item in randomAnimations)
        {
            // Both the script and its Animator are disabled, so each object stays frozen in its
            // current pose.
            item.enabled = false;

            item.GetComponent<Animator>().enabled = false;
        }
    }
}
