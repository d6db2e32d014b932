/*
 * Shows on a label how many more of one task are needed; a count of zero or less hides the object
 * instead.
 */
using UnityEngine;

public class TaskDisplayer : MonoBehaviour 
{
	public TaskList taskList;
	public int count = 0;
    public int taskNum = 0;
	private UILabel taskText;
		
	private void Start()
	{
		taskText = gameObject.GetComponent<UILabel>();
	}
	
	private void Update()
	{
		
	}
	
	public void DisplayTask()
	{
		if (count < 0)
		{
            gameObject.SetActive(false);
			return;
		}
		if (count <= 0)
		{
			gameObject.SetActive(false);
			return;
		}
		taskText.text = count.ToString();
	}
}
