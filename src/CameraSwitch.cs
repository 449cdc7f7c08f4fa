/*
 * Cycles through a set of objects so one is active at a time, showing its name in a UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraSwitch : MonoBehaviour
{
	public GameObject[] objects;
	public Text text;
	
	private int m_CurrentActiveObject;
	
    private void OnEnable()
    {
		text.text = objects[m_CurrentActiveObject].name;
    }

	public void NextCamera()
	{
		// Wraps to 0 after the last index; with 3 objects, index 2 goes to 0.
		int nextactiveobject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;
	
		for (int i=0; i<objects.Length; i++){
			objects[i].SetActive(i == nextactiveobject);
		}
		
		m_CurrentActiveObject = nextactiveobject;
		text.text = objects[m_CurrentActiveObject].name;
	}
}
