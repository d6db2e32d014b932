/*
 * Sets the three star tasks for the current level, tracks progress counters and saves finished
 * tasks. Start waits to the end of the first frame, then picks the targets for the level and fills
 * the three displayers; tasks already done are hidden. Progress comes in through
 * IncrementTaskCounter or SetTaskCounter, which recompute the remaining counts. SaveTasks stores
 * each task whose counter reached its target, and GetTaskCount counts the saved ones.
 */
using System;
using UnityEngine;
using System.Collections;
using Object = UnityEngine.Object;

public class TaskManager : MonoBehaviour 
{
	/// <summary>
	/// Slot i shows task i; each slot must be assigned, or SetTasks throws.
	/// </summary>
	public TaskDisplayer[] taskDisplayer = new TaskDisplayer[3];
	/// <summary>
	/// One counter per TaskList value, indexed by its integer value; with six slots, TaskList
	/// values must stay below 6.
	/// </summary>
	private int[] iTaskCounter = new int[6];
	
	private TaskList[] currentTasks = new TaskList[3];		// Current tasks for stars
	private int[] currentTasksTarget = new int[3];			// Targets of current tasks for stars
	
	
	private void Start()
	{
		StartCoroutine(StartDelayed());
	}
	
	private void Update()
	{
		
	}
	
	private IEnumerator StartDelayed()
	{
		// Waiting to the end of the first frame lets each displayer's Start fetch its label before
		// DisplayTask writes to it.
		yield return new WaitForEndOfFrame();
		TaskSetter();
	}
	
	
	private void TaskSetter()
	{
		// The level index selects three task types and targets; an index above 29 matches no case,
		// which leaves the tasks unset and the displayers untouched.
		switch (GlobalVars.iCurrentLevel)
		{
			case 0: SetTasks(new TaskList[]{TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, 
						  new int[]{1, 1, 1});	break;
						  
			case 1: SetTasks(new TaskList[]{TaskList.Stunt1, TaskList.Stunt3, TaskList.BreakObjects}, 
						  new int[]{5, 1, 5});	break;
			
			case 2: SetTasks(new TaskList[]{TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, 
						  new int[]{5, 2, 10});	break;
						  
			case 3: SetTasks(new TaskList[]{TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, 
						  new int[]{10, 3, 3});	break;
			
			// Crush-car and distance levels repeat one task type with rising targets, so all three
			// displayers track one counter; e.g. 60 on level 4 meets targets 50 and 55 but not 60.
			case 4: SetTasks(new TaskList[]{TaskList.CrushCars, TaskList.CrushCars, TaskList.CrushCars}, 
						  new int[]{50, 55, 60});	break;
						  
			case 5: SetTasks(new TaskList[]{TaskList.Distance, TaskList.Distance, TaskList.Distance}, 
						  new int[]{135, 150, 180});	break;
						  
			
			case 6: SetTasks(new TaskList[]{TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, 
						  new int[]{5, 5, 5});	break;
			
			case 7: SetTasks(new TaskList[]{TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, 
						  new int[]{1, 1, 10});	break;
						  
			case 8: SetTasks(new TaskList[]{TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, 
						  new int[]{1, 1, 20});	break;
						  
			case 9: SetTasks(new TaskList[]{TaskList.Stunt1, TaskList.Stunt2, TaskList.BreakObjects}, 
						  new int[]{5, 5, 25});	break;
			
			case 10: SetTasks(new TaskList[]{TaskList.CrushCars, TaskList.CrushCars, TaskList.CrushCars}, 
						  new int[]{55, 60, 65});	break;
						  
			case 11: SetTasks(new TaskList[]{TaskList.Distance, TaskList.Distance, TaskList.Distance}, 
						  new int[]{200, 250, 300});	break;
						  
			
			case 12: SetTasks(new TaskList[]{TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, 
						  new int[]{7, 6, 5});	break;
			
			case 13: SetTasks(new TaskList[]{TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, 
						  new int[]{9, 7, 6});	break;
						  
			case 14: SetTasks(new TaskList[]{TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, 
						  new int[]{18, 7, 7});	break;
						  
			case 15: SetTasks(new TaskList[]{TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, 
						  new int[]{9, 6, 25});	break;
			
			case 16: SetTasks(new TaskList[]{TaskList.CrushCars, TaskList.CrushCars, TaskList.CrushCars}, 
						  new int[]{65, 70, 75});	break;
						  
			case 17: SetTasks(new TaskList[]{TaskList.Distance, TaskList.Distance, TaskList.Distance}, 
						  new int[]{350, 425, 550});	break;
						  
			
			case 18: SetTasks(new TaskList[]{TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, 
						  new int[]{12, 8, 30});	break;
			
			case 19: SetTasks(new TaskList[]{TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, 
						  new int[]{20, 18, 15});	break;
						  
			case 20: SetTasks(new TaskList[]{TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, 
						  new int[]{14, 10, 25});	break;
						  
			case 21: SetTasks(new TaskList[]{TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, 
						  new int[]{8, 10, 30});	break;
			
			case 22: SetTasks(new TaskList[]{TaskList.CrushCars, TaskList.CrushCars, TaskList.CrushCars}, 
						  new int[]{80, 85, 90});	break;
						  
			case 23: SetTasks(new TaskList[]{TaskList.Distance, TaskList.Distance, TaskList.Distance}, 
						  new int[]{550, 650, 800});	break;
						  
			
			case 24: SetTasks(new TaskList[]{TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, 
						  new int[]{12, 15, 35});	break;
			
			case 25: SetTasks(new TaskList[]{TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, 
						  new int[]{18, 15, 20});	break;
						  
			case 26: SetTasks(new TaskList[]{TaskList.Stunt1, TaskList.Stunt2, TaskList.Stunt3}, 
						  new int[]{25, 20, 15});	break;
						  
			case 27: SetTasks(new TaskList[]{TaskList.Stunt2, TaskList.Stunt3, TaskList.BreakObjects}, 
						  new int[]{25, 20, 30});	break;
			
			case 28: SetTasks(new TaskList[]{TaskList.CrushCars, TaskList.CrushCars, TaskList.CrushCars}, 
						  new int[]{100, 110, 125});	break;
						  
			case 29: SetTasks(new TaskList[]{TaskList.Distance, TaskList.Distance, TaskList.Distance}, 
						  new int[]{700, 850, 1000});	break;
		}
	}
	
	
	private void SetTasks(TaskList[] task, int[] taskTarget)
	{
		// Reads exactly three entries, so both arrays need at least three.
		for (int i = 0; i < 3; i++)
		{
			currentTasks[i] = task[i];
			currentTasksTarget[i] = taskTarget[i];
			taskDisplayer[i].taskList = task[i];
            
            //if done, show done
            if (GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetTaskStatus(GlobalVars.iCurrentLevel, i) == 1)
            {
                // Count 0 hides a displayer whose task was saved as done earlier.
                taskDisplayer[i].count = 0;
            }
            else
            {
			    taskDisplayer[i].count = taskTarget[i];
            }
			
			taskDisplayer[i].DisplayTask();
		}
					
	}
	
	
	public void IncrementTaskCounter(TaskList task)
	{
		// The counter is per task type and is shared by every slot of that type.
		iTaskCounter[(int)task]++;
		
		
		for (int i = 0; i < 3; i++)
		{
			if (taskDisplayer[i].taskList == task)
			{
				// Remaining is the target minus the counter; e.g. target 5 after 3 gives 2, and at
				// 5 or more the displayer hides.
				taskDisplayer[i].count = currentTasksTarget[i] - iTaskCounter[(int)task];
				taskDisplayer[i].DisplayTask();
			}
		}
	}
	
	public void SetTaskCounter(TaskList task, int value)
	{
		// Sets the counter outright instead of adding one, then refreshes the matching displayers
		// the same way.
		iTaskCounter[(int)task] = value;
		
		for (int i = 0; i < 3; i++)
		{
			if (taskDisplayer[i].taskList == task)
			{
				taskDisplayer[i].count = currentTasksTarget[i] - iTaskCounter[(int)task];
				taskDisplayer[i].DisplayTask();
			}
		}
	}
	
	public int GetTaskCount()
	{
		// Counts saved status only, not this run's counters, so tasks that are met but not yet
		// saved are left out.
		int count = 0;
		for (int i = 0; i < 3; i++)
		{
            if (GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetTaskStatus(GlobalVars.iCurrentLevel, i) == 1)
            {
                count++;
            }
		}
		return count;
	}
	
	public void SaveTasks()
	{
		for (int i = 0; i < 3; i++)
		{
			// Shared counters mean one total can finish several slots at once; this method only
			// writes status 1 and does not clear a status.
			if (iTaskCounter[(int)currentTasks[i]] >= currentTasksTarget[i])
			{
                GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().SetTaskStatus(GlobalVars.iCurrentLevel, i, 1);
			}
		}
	}
}
