/*
 * Sets the attached Text to the please_wait value of Words_Template on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PleaseWaitText : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Text>().text = Words_Template.please_wait;
    }
}
