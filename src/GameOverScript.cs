using UnityEngine;

/// <summary>
/// The first Player or Enemy to enter this trigger decides the result. complt latches, so only one
/// outcome fires.
/// </summary>
public class GameOverScript : MonoBehaviour {

    private bool complt;

	void Start () 
    {
        complt = false;
	}

    void OnTriggerEnter(Collider col)
    {
        if (!complt)
        {
            if (col.tag.Equals("Player"))
            {
               print("Player");
                complt = true;
                FindObjectOfType<GameplayScript>().ShowGameComplete();
            }

            if (col.tag.Equals("Enemy"))
            {
                print("Enemy");
                complt = true;
              FindObjectOfType<GameplayScript>().ShowGameOver();
            } 
        }
    }
	
}
