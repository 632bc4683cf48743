using UnityEngine;

/// <summary>
/// The first Player or Enemy to enter this trigger decides the result. isComplete latches, so only
/// one outcome fires.
/// </summary>
public class GameOverScript : MonoBehaviour {

    private bool isComplete;

	void Start () 
    {
        isComplete = false;
	}

    void OnTriggerEnter(Collider col)
    {
        if (!isComplete)
        {
            if (col.tag.Equals("Player"))
            {
               print("Player");
                isComplete = true;
                FindObjectOfType<GameplayScript>().ShowGameComplete();
            }

            if (col.tag.Equals("Enemy"))
            {
                print("Enemy");
                isComplete = true;
              FindObjectOfType<GameplayScript>().ShowGameOver();
            } 
        }
    }
	
}
