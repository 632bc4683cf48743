using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace TMPro.Examples
{
    public class TeleTypeEnemy : MonoBehaviour
    {
        public string[] EnemyLabels;
        private string general;
        Text m_textMeshPro;
        private void Awake()
        {
            m_textMeshPro = GetComponent<Text>();
        }
        public void DialogText(string[] l)
        {
            // Copies the labels so later changes to the caller's array do not alter this line; a
            // null array throws.
            EnemyLabels = new string[l.Length];
            System.Array.Copy(l, EnemyLabels, l.Length);
            // Calls the parameterless coroutine overload, not this method.
            StartCoroutine(DialogText());
        }
        void Start()
        {
        }
        string RandomLabels()
        {
            general = EnemyLabels[Random.Range(0, EnemyLabels.Length)];
            return general;
        }
        IEnumerator DialogText()
        {
            general = EnemyLabels[Random.Range(0, EnemyLabels.Length)];
            foreach (char c in general.ToCharArray())
            {
                m_textMeshPro.text += c;
                yield return new WaitForSeconds(0.07f);
            }
            yield return new WaitForSeconds(0.9f);
            m_textMeshPro.text = null;
            // Requires a CameraActivation component on the parent.
            transform.parent.GetComponent<CameraActivation>().CameraActivationMethod(false);
            transform.parent.gameObject.SetActive(false);
        }
    }
}
