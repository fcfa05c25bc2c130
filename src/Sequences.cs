using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour {
//This is the target that will execute multiples tweens at once
public Transform target;

// Use this for initialization
void Start () 
{
  //This is how you define a Sequence
  Sequence mySequence = DOTween.Sequence();

  // The X move is inserted at time zero with the sequence's full duration, so it spans both the
  // moving and scaling steps.
  mySequence.Append(target.DOMoveY(2, 1))
            .Join(target.DORotate(new Vector3(0, 135, 0), 1))
            .Append(target.DOScaleY(0.2f, 1))
            .Insert(0, target.DOMoveX(4, mySequence.Duration(true)).SetRelative());

  //Loop the Sequence 4 times back and forth
  mySequence.SetLoops(4, LoopType.Yoyo);
}
}
