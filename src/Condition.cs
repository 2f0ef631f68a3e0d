/*
 * A goal that completes once a reported value reaches TargetNum, then runs an optional callback.
 * Distance goals take each reported value as the current position and compare it against a target
 * shifted by the player's ZOffset; other types add up what is reported. ResetCondition clears
 * progress and draws a new target from the stored range.
 */
using UnityEngine;
using System;

public class Condition{

	public string Content;
	public bool IsLoop;
	public ConditionType CurrenType;
	public float TargetNum;
	public bool IsComplete;
	public Action CallBack;

	private float _progress;
	private Vector2 _disRange;
	private float _startNum;

	public Condition(string content,bool loop,ConditionType type,float target,Action callBack=null){

		Content = content;
		IsLoop = loop;
		CurrenType = type;
		TargetNum = target;
		// A fixed target is kept as a zero-width range, so a later reset draws the same number
		// again.
		_disRange = new Vector2(target, target);
		IsComplete = false;
		CallBack = callBack;

		_progress = 0f;

		if(type==ConditionType.DistanceCondition){
			TargetNum = MonoBehaviourSingleton<PlayerController>.Instance.ZOffset+TargetNum;
		}

	}

	public Condition(string content,bool loop,ConditionType type,Vector2 range,Action callBack=null){
		
		Content = content;
		IsLoop = loop;
		CurrenType = type;
		_disRange = range;
		IsComplete = false;
		CallBack = callBack;

		_progress = 0f;

		ResetTarget ();
	}

	void ResetTarget(){

		TargetNum = UnityEngine.Random.Range (_disRange.x,_disRange.y);

		if(CurrenType==ConditionType.DistanceCondition){
			TargetNum = MonoBehaviourSingleton<PlayerController>.Instance.ZOffset+TargetNum;
		}
	}

	public void UpdateCondition(float currentValue){
	
		// Completion is final until ResetCondition.
		if(IsComplete){
			return; 
		}

		if(CurrenType==ConditionType.DistanceCondition){
			_progress = currentValue;
		}else{
			_progress+= currentValue;
		}
	
		if(_progress>=TargetNum){
			CompleteTarget ();
		}
	}
		
	void CompleteTarget(){
		IsComplete = true;
		if(CallBack!=null){
			CallBack ();
		}
	}

	public void ResetCondition(){

		IsComplete = false;
		_progress = 0f;

		ResetTarget ();
	}

}
