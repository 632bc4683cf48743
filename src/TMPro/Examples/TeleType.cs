/*
 * Types one random entry of PlayerLabels into the Text component cached in Awake, one character
 * every 0.07 seconds, once DialogText starts the coroutine. After a 0.8 second pause it clears the
 * text and deactivates the parent object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace TMPro.Examples
{
    public class TeleType : MonoBehaviour
    {
		public string[] PlayerLabels;
		private string currentLabel;
		Text m_text;

        private void Awake()
        {
            m_text = GetComponent<Text>();
        }
		public void DialogText()
		{

            StartCoroutine(DialogTextCoroutine());
		}
		void Start(){
		}
		string RandomLabels(){
			currentLabel = PlayerLabels[Random.Range(0,PlayerLabels.Length)];
			return currentLabel;
		}
        IEnumerator DialogTextCoroutine()
        {
            currentLabel = PlayerLabels[Random.Range(0, PlayerLabels.Length)];
            foreach(char c in currentLabel.ToCharArray())
            {
                // Appends to whatever the Text already shows, so any earlier content stays in
                // front until the clear after the pause.
                m_text.text += c;
                yield return new WaitForSeconds(0.07f);
            }
            yield return new WaitForSeconds(0.8f);
            m_text.text = null;
            transform.parent.gameObject.SetActive(false);
        }
    }
}
