using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
 
/// <summary>
/// Both cubes run the same relative yoyo move, one through the DOMove shortcut and one through the
/// generic getter/setter form.
/// </summary>
public class Basics : MonoBehaviour
{
 
 
    public Transform cubeA;
    public Transform cubeB;
 
    void Start ()
    {
        //Initialize DOTween options, logging errors only
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        //Cube A will move using shortcut DOMove
        cubeA.DOMove(new Vector3(-2, 2, 0), 1)
            .SetRelative() //When setting to relative he will start following the position
            .SetLoops(-1, LoopType.Yoyo); //Whole process won't end ever
        //Cube B will move using DOTween.To
        DOTween.To(()=> cubeB.position, x=> cubeB.position = x, new Vector3(-2, 2, 0), 1)
            .SetRelative() //When setting to relative he will start following the position
            .SetLoops(-1, LoopType.Yoyo); //Whole process won't end ever
    }
 
 
}
