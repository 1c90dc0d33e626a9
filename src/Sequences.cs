using UnityEngine;
using DG.Tweening;
 
public class Sequences: MonoBehaviour {
    public Transform target;
 
    void Start () {
        Sequence mySequence = DOTween.Sequence();
        //Move in the y axis, rotate, then scale
        mySequence.Append(target.DOMoveY(2, 1));
        mySequence.Join(target.DORotate(new Vector3(0, 135,0), 1)); //Start at same time
        // After this append the sequence lasts 2 seconds, so the X move inserted at 0 spans all of
        // it.
        mySequence.Append(target.DOScaleY(0.2f, 1));
        //Can do whatever you want, but at the end of it... loop everything again!
        mySequence.Insert(0, target.DOMoveX(4,mySequence.Duration()).SetRelative()); //Start at same time
 
        // Four yoyo loops run forward, back, forward, back, ending at the start.
        mySequence.SetLoops(4, LoopType.Yoyo);
    }
 
}
