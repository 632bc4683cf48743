/*
 * Types a random label into the Text component cached in Awake, one character every 0.07 seconds.
 * The public DialogText(string[]) copies the labels and starts the coroutine. After a 0.9 second
 * pause the coroutine clears the text, calls CameraActivationMethod(false) on the parent's
 * CameraActivation, then deactivates the parent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace TMPro.Examples
{
    public class TeleTypeEnemy : MonoBehaviour
    {
        public string[] EnemyLabels;
        private string currentLabel;
        Text m_text;
        private void Awake()
        {
            m_text = GetComponent<Text>();
        }
        public void DialogText(string[] labels)
        {
            EnemyLabels = new string[labels.Length];
            // The copy goes into a new array, so later changes to the caller's array do not alter
            // which labels can be picked.
            System.Array.Copy(labels, EnemyLabels, labels.Length);
            StartCoroutine(DialogText());
        }
        void Start()
        {
        }
        string RandomLabels()
        {
            currentLabel = EnemyLabels[Random.Range(0, EnemyLabels.Length)];
            return currentLabel;
        }
        IEnumerator DialogText()
        {
            currentLabel = EnemyLabels[Random.Range(0, EnemyLabels.Length)];
            foreach (char c in currentLabel.ToCharArray())
            {
                m_text.text += c;
                yield return new WaitForSeconds(0.07f);
            }
            yield return new WaitForSeconds(0.9f);
            m_text.text = null;
            transform.parent.GetComponent<CameraActivation>().CameraActivationMethod(false);
            transform.parent.gameObject.SetActive(false);
        }
    }
}
