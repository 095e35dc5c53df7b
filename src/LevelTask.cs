/*
 * Serializable task with its type, exeCount and finished flag.
 */
using UnityEngine;

[System.Serializable]
public class LevelTask
{
	public bool isFinished;
	public TaskType type;
	public int exeCount;
}
