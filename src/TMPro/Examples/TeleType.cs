using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace TMPro.Examples
{
    public class TeleType : MonoBehaviour
    {
		public string[] PlayerLabels;
		private string general;
		Text m_textMeshPro;

        private void Awake()
        {
            m_textMeshPro = GetComponent<Text>();
        }
		public void DialogText()
		{

            StartCoroutine(DialogTextCoroutine());
		}
		void Start(){
		}
		string RandomLabels(){
			general = PlayerLabels[Random.Range(0,PlayerLabels.Length)];
			return general;
		}
        IEnumerator DialogTextCoroutine()
        {
            // Random.Range with ints excludes the maximum, so the index stays valid; an empty
            // PlayerLabels throws.
            general = PlayerLabels[Random.Range(0, PlayerLabels.Length)];
            foreach(char c in general.ToCharArray())
            {
                // Appends to any text already shown; a 20-letter line takes 1.4 s to type.
                m_textMeshPro.text += c;
                yield return new WaitForSeconds(0.07f);
            }
            yield return new WaitForSeconds(0.8f);
            m_textMeshPro.text = null;
            transform.parent.gameObject.SetActive(false);
        }
    }
}
