/*
 * On reaching a "FinalPoint" trigger, enables minmapOff, hides the spawned item, activates the
 * fighting enemy and stops path movement.
 */
using UnityEngine;
using SWS;

public class OnlyChasingEnemy : MonoBehaviour {

    public GameObject FightingEnemy;

	void Start () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "FinalPoint")
        {
            GetComponent<minmapOff>().enabled = true;

            GameObject.Find("ItemPrefab(Clone)").SetActive(false);

            FightingEnemy.SetActive(true);

            GetComponent<splineMove>().enabled = false;

            // Deactivating the parent also deactivates this object.
            transform.parent.gameObject.SetActive(false);

        }
    }

}
