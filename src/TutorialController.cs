/*
 * Runs the tutorial as a state machine: ChangeState records the new step and either shows that
 * step's objects or starts a coroutine by name. Each coroutine waits, updates the screen and calls
 * ChangeState for the following step. Steps run from Start through movement, enemy avoidance, orb
 * fragments and pickups to Explosion and End, which returns to Inactive. Progress also comes from
 * MoveTargetTapped, OrbFragmentCollected, PickupCollected, OrbCrashed and taps in Update, and
 * these paths share the state, the counts, dismissAllowed and the spawned enemy.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : Singleton<TutorialController>
{
    protected TutorialController() { } // guarantee this will be always a singleton only - can't use the constructor!

    public GameObject tutorialTitle;
    public GameObject moveInstruction1;
    public GameObject moveInstruction2;
    public GameObject avoidInstruction1;
    public GameObject orbFragInstruction1;
    public GameObject orbFragInstruction2;
    public GameObject pickupInstruction1;
    public GameObject pickupInstruction2;
    public GameObject endTutorial;

    public Transform moveTargetParent;
    public GameObject moveTarget1;
    public GameObject moveTarget2;
    public GameObject moveTarget3;
    public GameObject moveTarget4;
    public Transform enemyStartPoint;
    public GameObject enemyPrefab;
    private GameObject enemy;

    /// <summary>
    /// SetPickupText joins these parts around the remaining count; the second and third differ only
    /// in plural and singular, each wrapped in a rich-text colour tag.
    /// </summary>
    private string pickupText1 = "Collect ";
    private string pickupText2 = " <color=#00ffffff>charge orbs</color> ";
    private string pickupText3 = " <color=#00ffffff>charge orb</color> ";
    /// <summary>
    /// Starts as Inactive, so Update taps, target taps and crashes have no effect until ChangeState
    /// is called.
    /// </summary>
    private TutorialState state = TutorialState.Inactive;
    private bool dismissAllowed;

    private int pickupsLeft = 5;
    private int fragmentsLeft = 5;

    private void Start()
    {
        Reset();
    }

    /// <summary>
    /// Coroutines are started by their method name as a string, which is what lets HandleInput stop
    /// Pickups1 by name; renaming a coroutine method means updating its string here.
    /// </summary>
    public void ChangeState(TutorialState newState)
    {
        state = newState;
        switch (state)
        {
            case TutorialState.Start:
                // The fragment count is reset when the whole tutorial starts, not when the
                // fragment steps begin.
                fragmentsLeft = 5;
                StartCoroutine("StartTutorial");
                break;
            case TutorialState.LearnMovement1:
                moveTarget1.SetActive(true);
                moveInstruction1.SetActive(true);
                break;
            case TutorialState.LearnMovement2:
                moveTarget2.SetActive(true);
                moveInstruction2.SetActive(true);
                break;
            case TutorialState.AvoidEnemy1:
                StartCoroutine("AvoidEnemy1");
                break;
            case TutorialState.OrbFragments1:
                StartCoroutine("OrbFragments1");
                break;
            case TutorialState.OrbFragments2:
                Singleton<OrbController>.Instance.EnableInput();
                orbFragInstruction2.SetActive(true);
                break;
            case TutorialState.Pickups1:
                StartCoroutine("Pickups1");
                break;
            case TutorialState.Pickups2:
                pickupsLeft = 5;
                SetPickupText();
                pickupInstruction2.SetActive(true);

                // During this step charge pickups spawn while power-up spawning is stopped.
                Singleton<PickupSpawner>.Instance.EnableChargeSpawning(true);
                Singleton<PowerUpController>.Instance.StopSpawning();
                break;
            case TutorialState.Explosion:
                StartCoroutine("Explosion");
                break;
            case TutorialState.End:
                StartCoroutine("EndTutorial");
                break;
        }
    }

    private void Update()
    {
        if (state == TutorialState.OrbFragments1 || state == TutorialState.Pickups1)
        {
            HandleInput();
        }
    }

    private void HandleInput()
    {
        bool mouseDownDetected = false;
        bool touchDetected = false;

        // A mouse press comes first; otherwise only the first touch in its Began phase counts, so
        // held or moving touches don't dismiss.
        if (Input.GetMouseButtonDown(0))
            mouseDownDetected = true;
        else if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                touchDetected = true;
            }
        }

        if (mouseDownDetected || touchDetected)
        {
            // dismissAllowed is set by the instruction coroutines 1.5 s after the instruction
            // appears, and cleared here. Stopping the step's coroutine cancels its auto-advance,
            // so the step doesn't change twice; a crash's recovery goes on.
            if (dismissAllowed)
            {
                dismissAllowed = false;
                if (state == TutorialState.OrbFragments1)
                {
                    StopAllCoroutines();
                    orbFragInstruction1.SetActive(false);
                    ChangeState(TutorialState.OrbFragments2);
                }
                else if (state == TutorialState.Pickups1)
                {
                    StopCoroutine("Pickups1");
                    pickupInstruction1.SetActive(false);
                    ChangeState(TutorialState.Pickups2);
                }
            }
        }
    }

    private void SetPickupText()
    {
        // Example: with 3 left the text is the first part, 3 and the plural part; with 1 left it
        // uses the singular part.
        string text = pickupText1 + pickupsLeft.ToString();

        if (pickupsLeft == 1)
        {
            text = text + pickupText3;
        }
        else
        {
            text = text + pickupText2;
        }

        pickupInstruction2.GetComponent<Text>().text = text;
    }

    public void PickupCollected()
    {
        // Max keeps the count from going below zero when pickups keep arriving; only the step's
        // last pickup starts the explosion.
        pickupsLeft = Mathf.Max(pickupsLeft - 1, 0);

        // The state check means pickups that arrive once Explosion has begun don't start it again.
        if (pickupsLeft <= 0 && state == TutorialState.Pickups2)
        {
            pickupInstruction2.SetActive(false);
            Singleton<PickupSpawner>.Instance.Reset();

            ChangeState(TutorialState.Explosion);
        }

        // This also runs after a state change, so the text always matches pickupsLeft, including 0
        // once the instruction is hidden.
        SetPickupText();
    }

    public void OrbFragmentCollected()
    {
        fragmentsLeft = Mathf.Max(fragmentsLeft - 1, 0);

        if (fragmentsLeft <= 0)
        {
            orbFragInstruction2.SetActive(false);
            ChangeState(TutorialState.Pickups1);
        }
    }

    public void MoveTargetTapped()
    {
        // Target taps advance the movement and avoidance steps; in AvoidEnemy1 the started
        // coroutine itself switches to AvoidEnemy2, so the next tap ends avoidance. Other states
        // ignore taps.
        switch (state)
        {
            case TutorialState.LearnMovement1:
                StartCoroutine("EndLearnMovement1");
                break;
            case TutorialState.LearnMovement2:
                StartCoroutine("EndLearnMovement2");
                break;
            case TutorialState.AvoidEnemy1:
                StartCoroutine("AvoidEnemy2");
                break;
            case TutorialState.AvoidEnemy2:
                StartCoroutine("EndAvoidEnemy");
                break;
        }
    }

    public void Reset()
    {
        tutorialTitle.SetActive(false);
        moveInstruction1.SetActive(false);
        moveInstruction2.SetActive(false);
        moveTarget1.SetActive(false);
        moveTarget2.SetActive(false);
        moveTarget3.SetActive(false);
        moveTarget4.SetActive(false);
        avoidInstruction1.SetActive(false);
        pickupInstruction1.SetActive(false);
        pickupInstruction2.SetActive(false);
        orbFragInstruction1.SetActive(false);
        orbFragInstruction2.SetActive(false);
        endTutorial.SetActive(false);
        if (enemy != null)
        {
            Destroy(enemy);
        }
    }

    public void OrbCrashed()
    {
        // A crash in the avoidance steps cancels every pending step coroutine and replays from
        // AvoidEnemy1; in the fragment and pickup steps the step's own coroutine keeps running
        // beside ResolveCrash and the state is unchanged.
        switch (state)
        {
            case TutorialState.AvoidEnemy1:
            case TutorialState.AvoidEnemy2:
                StopAllCoroutines();
                StartCoroutine("CrashedInAvoidEnemy");
                break;
            case TutorialState.OrbFragments2:
            case TutorialState.Pickups1:
            case TutorialState.Pickups2:
                StartCoroutine("ResolveCrash");
                break;
        }
    }

    IEnumerator StartTutorial()
    {
        tutorialTitle.SetActive(true);

        yield return new WaitForSeconds(3);

        tutorialTitle.SetActive(false);

        ChangeState(TutorialState.LearnMovement1);
    }

    IEnumerator EndLearnMovement1()
    {
        moveTarget1.SetActive(false);
        moveInstruction1.SetActive(false);

        yield return new WaitForSeconds(2);

        ChangeState(TutorialState.LearnMovement2);
    }

    IEnumerator EndLearnMovement2()
    {
        moveTarget2.SetActive(false);
        moveInstruction2.SetActive(false);

        yield return new WaitForSeconds(2);

        ChangeState(TutorialState.AvoidEnemy1);
    }

    IEnumerator AvoidEnemy1()
    {
        avoidInstruction1.SetActive(true);

        // The spawned enemy is kept in the field so crashes, EndAvoidEnemy and Reset can reach it.
        enemy = Instantiate(enemyPrefab, enemyStartPoint.position, Quaternion.identity);
        Enemy enemyScript = enemy.GetComponent<Enemy>();
        enemyScript.moveDirection = Vector3.right;
        enemyScript.StartMovement(false);

        yield return new WaitForSeconds(1.5f);

        moveTarget3.SetActive(true);
    }

    IEnumerator AvoidEnemy2()
    {
        // The state changes at the start so a second target tap, now in AvoidEnemy2, runs
        // EndAvoidEnemy.
        ChangeState(TutorialState.AvoidEnemy2);
        moveTarget3.SetActive(false);

        yield return new WaitForSeconds(3.5f);

        moveTarget4.SetActive(true);
    }

    /// <summary>
    /// Timeline after a crash: 2 s, the enemy explodes; 2 s more, OrbController resets with the
    /// first two move targets' positions; 3 s more, AvoidEnemy1 spawns a new enemy, 7 s in total.
    /// </summary>
    IEnumerator CrashedInAvoidEnemy()
    {
        avoidInstruction1.SetActive(false);
        moveTarget3.SetActive(false);
        moveTarget4.SetActive(false);

        yield return new WaitForSeconds(2f);

        enemy.GetComponent<Enemy>().Explode(1f, false);

        yield return new WaitForSeconds(2);

        Singleton<OrbController>.Instance.Reset(true, moveTarget1.transform.position, moveTarget2.transform.position);

        yield return new WaitForSeconds(3f);

        ChangeState(TutorialState.AvoidEnemy1);
    }

    IEnumerator ResolveCrash()
    {
        yield return new WaitForSeconds(2);

        // OrbController resets with the third and fourth targets' positions, and input is
        // re-enabled 1.5 s later.
        Singleton<OrbController>.Instance.Reset(true, moveTarget3.transform.position, moveTarget4.transform.position);
        yield return new WaitForSeconds(1.5f);

        Singleton<OrbController>.Instance.EnableInput();
    }

    IEnumerator EndAvoidEnemy()
    {
        avoidInstruction1.SetActive(false);
        moveTarget4.SetActive(false);

        yield return new WaitForSeconds(2f);

        enemy.GetComponent<Enemy>().Explode(1f, false);

        ChangeState(TutorialState.OrbFragments1);
    }

    IEnumerator OrbFragments1()
    {
        orbFragInstruction1.SetActive(true);

        // Taps can dismiss the instruction from 1.5 s on; without a tap it advances by itself at 8
        // s.
        yield return new WaitForSeconds(1.5f);

        dismissAllowed = true;

        yield return new WaitForSeconds(6.5f);

        orbFragInstruction1.SetActive(false);

        // Clearing the flag keeps it from carrying into Pickups1, where it would allow dismissal
        // before that instruction's own 1.5 s delay.
        dismissAllowed = false;
        ChangeState(TutorialState.OrbFragments2);
    }

    IEnumerator Pickups1()
    {
        pickupInstruction1.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        dismissAllowed = true;

        yield return new WaitForSeconds(4.5f);

        dismissAllowed = false;

        pickupInstruction1.SetActive(false);

        ChangeState(TutorialState.Pickups2);
    }

    IEnumerator Explosion()
    {
        // Input is disabled 2.7 s after the shockwave starts, and End follows 6 s after it.
        Singleton<GameController>.Instance.TutorialShockwaveStart();
        yield return new WaitForSeconds(2.7f);

        Singleton<OrbController>.Instance.DisableInput();

        yield return new WaitForSeconds(3.3f);
        ChangeState(TutorialState.End);
    }


    IEnumerator EndTutorial()
    {
        endTutorial.SetActive(true);

        yield return new WaitForSeconds(3);

        endTutorial.SetActive(false);
        // The state returns to Inactive before the stored "Show Tutorial" value is set to 0 and
        // GameController is told the tutorial is completed.
        ChangeState(TutorialState.Inactive);
        PlayerPrefs.SetInt("Show Tutorial", 0);
        Singleton<GameController>.Instance.TutorialCompleted();
    }
}
