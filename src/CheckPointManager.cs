/*
 * Runs a sequence of checkpoints found among this object's children. SetCheckpoints builds the
 * list and shows the checkpoint at CheckPointsCount in green with its collider on, plus the next
 * one in cyan with its collider off as a preview. Each CheckPointObject calls
 * CheckForLevelComplete when hit, which advances the index and either shows the next pair or,
 * after the last one, finishes the level. The navigation bar target and the counter text follow
 * the current checkpoint.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CheckPointManager : MonoBehaviour
{
	public int CheckPointsCount;
	public int TargetCheckPoints;
	public List<CheckPointObject> CheckPoints = new List<CheckPointObject>();

	public void SetCheckpoints()
	{
		// Children are taken in hierarchy order and appended to the list without clearing it
		// first.
		foreach (CheckPointObject checkPoint in GetComponentsInChildren<CheckPointObject>()) {
			CheckPoints.Add(checkPoint);
			checkPoint.CPM = this;
			checkPoint.gameObject.SetActive(false);
		}
		CheckPoints[CheckPointsCount].gameObject.SetActive(true);
		CheckPoints[CheckPointsCount].ChangeColor();
		CheckPoints[CheckPointsCount]._collider.enabled = true;
		// There is no preview when the current checkpoint is the last: with 5 checkpoints and
		// index 4, 4+1 equals the count.
		if(CheckPointsCount+1 != CheckPoints.Count) {
			CheckPoints[CheckPointsCount + 1].gameObject.SetActive(true);
			CheckPoints[CheckPointsCount + 1].ChangeColor(true);
			CheckPoints[CheckPointsCount + 1]._collider.enabled = false;
		}

		if (LevelTimeManager.Instance && LevelTimeManager.Instance.CheckpointsText) {
			LevelTimeManager.Instance.CheckpointsText.gameObject.SetActive(true);
			LevelTimeManager.Instance.CheckpointsText.text = CheckPointsCount + " / " + CheckPoints.Count;
		}

		if (TruckNavigationBar.Instance)
		{
			TruckNavigationBar.Instance.Target = CheckPoints[CheckPointsCount].transform;
		}
	}
	public void CheckForLevelComplete()
	{		
		CheckPointsCount++;
		// With 5 checkpoints, the fifth hit raises the count to 5 and completes the level; an
		// offroad manager takes precedence over the racing controller.
		if(CheckPointsCount >= CheckPoints.Count ) {

			if (TruckNavigationBar.Instance)
			{
				TruckNavigationBar.Instance.Target = null;
			}

			if (OffroadGameManager.Instance)
			{
				OffroadGameManager.Instance.LevelCompleted();
			}
			else if (RacingGameController.Instance)
			{
				RacingGameController.Instance.LevelCompleted();
			}

			if (LevelTimeManager.Instance && LevelTimeManager.Instance.CheckpointsText)
			{
				LevelTimeManager.Instance.CheckpointsText.transform.parent.gameObject.SetActive(false);
			}
		}
		else
		{
			if (LevelTimeManager.Instance && LevelTimeManager.Instance.CheckpointsText)
			{
				LevelTimeManager.Instance.CheckpointsText.gameObject.SetActive(true);
				LevelTimeManager.Instance.CheckpointsText.text = CheckPointsCount + " / " + CheckPoints.Count;
			}

			CheckPoints[CheckPointsCount].gameObject.SetActive(true);
			CheckPoints[CheckPointsCount].ChangeColor();
			CheckPoints[CheckPointsCount]._collider.enabled = true;
			if (CheckPointsCount + 1 != CheckPoints.Count) {
				CheckPoints[CheckPointsCount + 1].gameObject.SetActive(true);
				CheckPoints[CheckPointsCount + 1].ChangeColor(true);
				CheckPoints[CheckPointsCount + 1]._collider.enabled = false;
			}

			if (TruckNavigationBar.Instance)
			{
				TruckNavigationBar.Instance.Target = CheckPoints[CheckPointsCount].transform;
			}
			
		}
	}
}
