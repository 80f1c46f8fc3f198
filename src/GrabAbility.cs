/*
 * Runs the mail cycle. In mission task 1, acting at a GetMailPoint counts a mission taken and
 * starts a 180-second countdown. In task 0, acting at a DeliveryPoint counts a delivery and hides
 * the timer. Update runs the countdown during task 0 and calls the game manager's Lose when it
 * runs out.
 */
using UnityEngine;
using LANRIDOR;
using UnityEngine.UI;
using System;

public class GrabAbility : ActiveAbility {

	public PlayerTriggerCollider triggerCollider;
    public GameObject arrow;
	bool isDeliver = false;
    public int currentTask;
    public Text timeToLose;
    public const float missionTime = 180f;
    public float loseTimer = missionTime;
    public AudioSource s;

	protected override void Start ()
	{
		base.Start();
		triggerCollider.itemCheckers.Add(this);
	}
	
	public override void Act()
	{
		base.Act();
		if(s)
			s.Play();
	    if (isDeliver)
	    {
	        Mission.Progress(TaskType.DeliverAMail, 1);
	        ClearActivators();
	        timeToLose.gameObject.SetActive(false);
			isDeliver = false;
	    }
	    else
	    {
	        Mission.Progress(TaskType.GetAMission, 1);
	        DeliveryControl.Instance.UpdatePoints();

            // Resetting to 180 seconds displays as 03:00 with two-digit minutes and seconds.
            loseTimer = missionTime;
            TimeSpan t = TimeSpan.FromSeconds(loseTimer);
            timeToLose.text = string.Format("{0:D2}:{1:D2}", 
                    t.Minutes, 
                    t.Seconds);
            timeToLose.gameObject.SetActive(true);
        }
		Looker.Instance.GetPoints();
        ClearActivators();
    }
    
    protected override void Update()
    {
        base.Update();
        if (Mission.Instance.currentTask == 0)
        {

            // While task 0 is current, the timer counts down each frame. At or below zero it hides
            // the text and calls Lose.
            if (loseTimer <= 0)
            {
                timeToLose.gameObject.SetActive(false);
                GameManager.Instance.Lose();
                return;
            }
            else
            {
                loseTimer -= Time.deltaTime;
                TimeSpan t = TimeSpan.FromSeconds(loseTimer);

                timeToLose.text = string.Format("{0:D2}:{1:D2}",
                        t.Minutes,
                        t.Seconds);
            }
        }
    }

	public override bool CheckItem (GameObject item)
	{
        // Which point counts depends on the task when the item enters: DeliveryPoint only in task
        // 0, GetMailPoint only in task 1.
        if(Mission.Instance.currentTask == 0)
        {
            if (item.tag.Equals("DeliveryPoint"))
            {
                AddActivator(item);
                isDeliver = true;
            }
        }

        if (Mission.Instance.currentTask == 1)
        {
            if (item.tag.Equals("GetMailPoint"))
            {
                AddActivator(item);
            }
        }
		return base.CheckItem(item);
	}

	public override void UncheckItem (GameObject item)
	{
        // Exits are handled in any task, so leaving a point always removes it as an activator.
        if (item.tag.Equals("DeliveryPoint"))
        {
            RemoveActivator(item);
            isDeliver = false;
        }

        if (item.tag.Equals("GetMailPoint"))
        {
            RemoveActivator(item);
        }

        base.UncheckItem (item);
	}
}
