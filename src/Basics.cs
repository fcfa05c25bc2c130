using DG.Tweening;
using UnityEngine;

/// <summary>
/// Demo that moves two cubes the same way with two tween styles, so their motion can be compared
/// side by side.
/// </summary>
public class Basics : MonoBehaviour {
//Drag two cubes onto the inspector's slots
public Transform cubeA;
public Transform cubeB;
void Start () 
{
  //Initialize DOTween, logging errors only
  DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

  //Cube A: move the cube 2 units upwards and 2 units to the left in 1 second, then back, looping infinitely
  cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

  //Cube B: the same movement, written with the generic way of tweening a value
  Tween myTween = DOTween.To( ()=> cubeB.position , x=> cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
}
}
