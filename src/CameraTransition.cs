/*
 * Moves and turns the camera to one of five anchor transforms with DOTween; the start and teaching
 * anchors are reached in 0.01 s, the three selection anchors over 0.5 s.
 */
using UnityEngine;
using DG.Tweening;


public class CameraTransition : SelfTransformMonoBehaviour {

	public Transform StarTransform;
	public Transform ChoosePlayerTransform;
	public Transform ChoosePetTranform;
	public Transform ChooseItemTransform;
	public Transform TearchPosition;
    bool _isMoving;

	public void StartPos()
	{
		// Even this short tween is played by DOTween, so the camera arrives on a later update, not
		// during this call.
		SelfTransform.DOMove (StarTransform.position,0.010f);
		SelfTransform.DORotate(StarTransform.eulerAngles,0.010f);
	}

	public void SetTearchPosition()
	{
		SelfTransform.DOMove (TearchPosition.position,0.010f);
		SelfTransform.DORotate(TearchPosition.eulerAngles,0.010f);
	}

	public void ChoosePlayerPos()
	{
		SelfTransform.DOMove (ChoosePlayerTransform.position,0.5f);
		SelfTransform.DORotate(ChoosePlayerTransform.eulerAngles,0.5f);
	}

	public void ChoosePetPos()
	{
		SelfTransform.DOMove (ChoosePetTranform.position,0.5f);
		SelfTransform.DORotate(ChoosePetTranform.eulerAngles,0.5f);
	}

	public void ChooseItemPos()
	{
		SelfTransform.DOMove (ChooseItemTransform.position,0.5f);
		SelfTransform.DORotate(ChooseItemTransform.eulerAngles,0.5f);
	}
}
