using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class RotationHelper : MonoBehaviour 
{	
	
	public float duration;
	public int rotation;
		
	/// <summary>
	/// LocalAxisAdd adds rotation degrees about local X every duration seconds; the linear ease
	/// keeps the speed even across loops, Incremental adds each loop onto the last, and -1 loops forever.
	/// </summary>
	void Start () 
	{
		transform.DORotate(new Vector3(rotation,0,0), duration, RotateMode.LocalAxisAdd)
		.SetEase(Ease.Linear)
		.SetLoops(-1, LoopType.Incremental);

	}

}
