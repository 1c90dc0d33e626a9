/*
 * Creates and steers a pair of player orbs. Reset builds two inactive orbs, points the camera
 * follow point at them and starts coroutines that activate each orb after a pre-spawn effect.
 * While input is allowed, each click or touch start that hits no UI graphic sends the selected orb
 * toward the tapped point, and selection then passes to the other orb. The list order matters
 * throughout: index 0 is "Player Orb 1" and index 1 is "Player Orb 2". OrbCrashed,
 * EndOfWaveStarted and DeleteOrbs turn input off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OrbController : Singleton<OrbController>
{
    public GraphicRaycaster uiRaycaster;

    public GameObject playerOrb;

    public GameObject greenPreSpawn;
    public GameObject redPreSpawn;

    public Transform gameParent;

    /// <summary>
    /// Update reads input only while this is true. It is set by EnableInput and by the end-of-wave
    /// coroutine, and cleared by DeleteOrbs, DisableInput and OrbCrashed.
    /// </summary>
    private bool allowInput;

    private bool controlsInverted = false;

    /// <summary>
    /// Index into playerOrbs of the orb that gets the next move target; Reset sets it back to 0.
    /// </summary>
    private int currentOrb;

    public Vector2 orb1StartPosition = Vector2.zero;
    public Vector2 orb2StartPosition = Vector2.zero;

    /// <summary>
    /// Green marks the orb that moves on the next tap; red marks the other.
    /// </summary>
    private Color activeColour = new Color(0.0f, 1.0f, 0.0f);
    private Color inActiveColour = new Color(1.0f, 0.0f, 0.0f);

    // pre spawn time
    private float timeToSpawn = 1.0f;

    /// <summary>
    /// Delay between one orb crashing and the surviving orb exploding.
    /// </summary>
    public float timeUntilOrbExplode = 1.0f;

    private List<PlayerShip> playerOrbs = new List<PlayerShip>();

    protected OrbController()
    {
        // guarantee this will always be a singleton only - can't use the constructor!
    }

    public bool ControlsInverted
    {
        set { controlsInverted = value; }
    }

    public void DeleteOrbs()
    {
        // Stops pending PreSpawn, ExplodeOtherOrb or collider coroutines so they do not run on
        // orbs destroyed here.
        StopAllCoroutines();

        foreach (PlayerShip orb in playerOrbs)
        {
            Destroy(orb.gameObject);
        }

        playerOrbs.Clear();

        // The children include the pre-spawn effects that PreSpawn parents to this transform, as
        // well as the orbs from CreateOrb.
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        allowInput = false;
    }

    /// <summary>
    /// With useNewPositions the given points are used as world positions. Otherwise the start
    /// positions are offsets from gameParent: orb1StartPosition (-2, 0) with gameParent at (10, 5)
    /// gives green at (8, 5).
    /// </summary>
    public void Reset(bool useNewPositions = false, Vector2 greenOrbPosition = new Vector2(), Vector2 redOrbPosition = new Vector2())
    {
        DeleteOrbs();

        Vector2 green;
        Vector2 red;

        if (useNewPositions)
        {
            green = greenOrbPosition;
            red = redOrbPosition;
        }
        else
        {
            green = orb1StartPosition;
            green.x += gameParent.position.x;
            green.y += gameParent.position.y;
            
            red = orb2StartPosition;
            red.x += gameParent.position.x;
            red.y += gameParent.position.y;
        }

        // Both orbs start inactive, and PreSpawn activates them. Orb 1 gets the active colour and
        // selection because currentOrb is set to 0 below.
        playerOrbs.Add(CreateOrb(green, "Player Orb 1", activeColour, false));
        playerOrbs.Add(CreateOrb(red, "Player Orb 2", inActiveColour, false));

        playerOrbs[0].SetSelected(true);

        // Needs a scene object named "Camera Follow Point" that carries FollowPlayerCenter.
        FollowPlayerCenter followPlayerCenter = GameObject.Find("Camera Follow Point").GetComponent<FollowPlayerCenter>();
        followPlayerCenter.playerShip1 = playerOrbs[0].gameObject;
        followPlayerCenter.playerShip2 = playerOrbs[1].gameObject;
        followPlayerCenter.Reset();

        currentOrb = 0;

        // The two coroutines run side by side, so both orbs appear together after timeToSpawn.
        StartCoroutine(PreSpawn(greenPreSpawn, playerOrbs[0].gameObject));
        StartCoroutine(PreSpawn(redPreSpawn, playerOrbs[1].gameObject));
    }

    /// <summary>
    /// Shows the effect at the orb, activates the orb after timeToSpawn, then keeps the effect 2
    /// seconds longer. With the defaults that is 3 seconds in all.
    /// </summary>
    IEnumerator PreSpawn(GameObject preSpawn, GameObject orb)
    {
        GameObject newPreSpawn = Instantiate(preSpawn);
        newPreSpawn.transform.position = orb.transform.position;

        newPreSpawn.transform.parent = transform;

        AudioManager.Instance.Play("Player Spawn Charge");

        yield return new WaitForSeconds(timeToSpawn);

        orb.SetActive(true);

        AudioManager.Instance.Play("Player Spawn");

        yield return new WaitForSeconds(2.0f);

        Destroy(newPreSpawn);
    }

    /// <summary>
    /// Needs the playerOrb prefab to carry a PlayerShip component.
    /// </summary>
    PlayerShip CreateOrb(Vector2 position, string name, Color colour, bool isActive)
    {
        GameObject playerObj = Instantiate(playerOrb);
        playerObj.transform.parent = transform;
        playerObj.transform.position = position;
        playerObj.name = name;

        PlayerShip newPlayer = playerObj.GetComponent<PlayerShip>();
        newPlayer.SetColour(colour);
        newPlayer.EnableSpawnPS(colour);

        playerObj.SetActive(isActive);

        return newPlayer;
    }

    public void EnableInput()
    {
        allowInput = true;
    }

    public void DisableInput()
    {
        allowInput = false;
    }

    public void OrbCrashed(GameObject playerOrb, GameObject other)
    {
        PlayerShip otherOrb;
        // The survivor is chosen by name: any orb not named "Player Orb 1" maps the survivor to
        // index 0.
        if (playerOrb.name == "Player Orb 1")
        {
            otherOrb = playerOrbs[1];
        }
        else
        {
            otherOrb = playerOrbs[0];
        }

        otherOrb.SetColour(inActiveColour);

        // Started by name, so the string form of StopCoroutine can target it; DeleteOrbs stops it
        // along with everything else.
        StartCoroutine("ExplodeOtherOrb", otherOrb);

        DisableInput();

        GameController.Instance.OnPlayerCrashed();
    }

    IEnumerator ExplodeOtherOrb(PlayerShip other)
    {
        yield return new WaitForSeconds(timeUntilOrbExplode);

        other.Die(true);
    }

	void Update()
	{
        if (allowInput)
        {
            HandleInput();
        }
	}

    private void HandleInput()
    {
        bool mouseDownDetected = false;
        bool touchDetected = false;

        // A mouse press wins; a touch counts only when the first touch is in its Began phase.
        if (Input.GetMouseButtonDown(0))
        { 
            mouseDownDetected = true;
        }
        else if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                touchDetected = true;
            }
        }

        if (mouseDownDetected || touchDetected)
        {
            Vector3 mp;
            Vector3 screenPos;

            if (mouseDownDetected)
            {
                screenPos = Input.mousePosition;
                mp = Camera.main.ScreenToWorldPoint(screenPos);
            }
            else
            {
                screenPos = Input.GetTouch(0).position;
                mp = Camera.main.ScreenToWorldPoint(screenPos);
            }

            // Taps on UI graphics are not passed through as move orders.
            if (!InputHitPauseUIButton(screenPos))
            {
                // Zeroing z keeps the target on the orbs' 2D plane.
                mp.z = 0.0f;

                if (controlsInverted)
                {
                    // Inverted mode mirrors the tap through the selected orb. With the orb at (2,
                    // 1) and a tap at (5, 1), the direction is (3, 0) and the target becomes (-1,
                    // 1).
                    Vector3 dirToTarget = mp - playerOrbs[currentOrb].transform.position;

                    mp = playerOrbs[currentOrb].transform.position - dirToTarget;
                }

                MoveGreenOrbTo(mp);
            }
        }
    }

    /// <summary>
    /// Returns true when uiRaycaster reports any hit at that screen point, whatever graphic it is.
    /// </summary>
    public bool InputHitPauseUIButton(Vector3 screenPosition)
    {
        //Set up the new Pointer Event
        PointerEventData pointerData = new PointerEventData(null);
        pointerData.position = screenPosition;

        //Create a list of Raycast Results
        List<RaycastResult> results = new List<RaycastResult>();

        //Raycast using the Graphics Raycaster and mouse click position
        uiRaycaster.Raycast(pointerData, results);

        bool hitUI = false;

        if (results.Count > 0)
        {
            hitUI = true;
        }

        return hitUI;
    }

    public void EndOfWaveStarted()
    {
        DisableInput();

        if (playerOrbs.Count > 0)
        {
            foreach (PlayerShip orb in playerOrbs)
            {
                // Every orb is sent toward the GameController position, with its collider off so
                // it registers no contacts on the way.
                orb.TargetPosition = GameController.Instance.transform.position;

                CircleCollider2D col = orb.GetComponent<CircleCollider2D>();
                col.enabled = false;
            }
        }
    }

    /// <summary>
    /// Indexes 0 and 1 are used without a count check, so two orbs must exist. Each orb is placed 1
    /// unit left or right of its parent, then sent to x = -24 or x = 24, keeping the
    /// GameController's y and z.
    /// </summary>
    public void EndOfWaveCompleted()
    {
        // orb positions - local positions based on end of level

        Vector3 leftPos = new Vector3(-1.0f, 0.0f, 0.0f);
        Vector3 rightPos = new Vector3(1.0f, 0.0f, 0.0f);

        playerOrbs[0].transform.localPosition = leftPos;
        playerOrbs[1].transform.localPosition = rightPos;

        Vector3 target = GameController.Instance.transform.position;

        target.x = -24.0f;
        playerOrbs[0].TargetPosition = target;

        target.x = 24.0f;
        playerOrbs[1].TargetPosition = target;

        // Input and colliders come back together after 0.6 seconds.
        StartCoroutine("WaitBeforeEnablingColliders");
    }

    IEnumerator WaitBeforeEnablingColliders()
    {
        yield return new WaitForSeconds(0.6f);

        EnableInput();

        foreach (PlayerShip orb in playerOrbs)
        {
            CircleCollider2D col = orb.GetComponent<CircleCollider2D>();
            col.enabled = true;
        }
    }

    /// <summary>
    /// Every orb is first set red and unselected. The orb at currentOrb gets the target, then the
    /// index advances and wraps: with two orbs it goes 0, 1, 0. The new current orb turns green and
    /// selected.
    /// </summary>
    public void MoveGreenOrbTo(Vector3 target)
    {
        if (playerOrbs.Count > 0)
        {
            foreach (PlayerShip orb in playerOrbs)
            {
                orb.SetColour(inActiveColour);
                orb.SetSelected(false);
            }

            playerOrbs[currentOrb].TargetPosition = target;

            currentOrb++;
            if (currentOrb >= playerOrbs.Count)
            {
                currentOrb = 0;
            }

            playerOrbs[currentOrb].SetColour(activeColour);
            playerOrbs[currentOrb].SetSelected(true);
        }
    }

    /// <summary>
    /// Sets ShieldActivated on every orb in the list.
    /// </summary>
    public void ActiveShields()
    {
        foreach (PlayerShip orb in playerOrbs)
        {
            orb.ShieldActivated = true;
        }
    }

    public void DeActiveShields()
    {
        foreach (PlayerShip orb in playerOrbs)
        {
            orb.ShieldActivated = false;
        }
    }
}
