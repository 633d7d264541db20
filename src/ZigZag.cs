/*
 * Drives the player's zig-zag line. Play starts Begin, which aims the first segment left or right
 * at random and grows it until a tap; Switch clears waitingInput to signal each tap. At each tap
 * the current segment is frozen and a new one is spawned at the end marker, turned 90 degrees, and
 * Loop repeats this for every later tap. Teleport stops all coroutines, restarts the line at a
 * given point and resumes Loop once the camera has caught up. SpeedBoost, CrippleSpeed and
 * SpeedDecay keep speed between 2.5 and 9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ZigZag : MonoBehaviour
{

    /// <summary>
    /// The marker the active segment stretches towards; it moves forward every frame and is
    /// re-parented to place it on each new segment.
    /// </summary>
    [SerializeField]
    private Transform endLocation;
    public StretchLine stretchLine;
    [SerializeField]
    private GameObject line;
    [SerializeField]
    private MoveCamera moveCamera;
    [SerializeField]
    private AnimationCurve easing;
    public float speed;
    /// <summary>
    /// Direction of the current segment; it flips at each turn and chooses the side offset of the
    /// next segment.
    /// </summary>
    private bool facingLeft;
    public bool firstGatePassed;
    [SerializeField]
    private AudioSource soundFX;
    [SerializeField]
    private AudioClip teleportIn;
    [SerializeField]
    private AudioClip teleportOut;
    [SerializeField]
    private DifficultyScaler difficultyScaler;
    [SerializeField]
    private AudioSource tapSound;
    [SerializeField]
    private SpeedIndicator speedIndicator;

    public bool dead;
    /// <summary>
    /// Set during Teleport's camera move so that Switch ignores taps.
    /// </summary>
    private bool teleporting;

    /// <summary>
    /// True while the current segment grows; Switch clears it to make the running coroutine turn.
    /// </summary>
    public bool waitingInput = true;

    /// <summary>
    /// Scale given back to endLocation after each parent change.
    /// </summary>
    private Vector3 defaultSize = new Vector3(0.4f,0.6f,0.4f);

    /// <summary>
    /// Set in Awake; if several exist, the last one to wake is kept.
    /// </summary>
    public static ZigZag instance{
        get;
        private set;
    }

    /// <summary>
    /// Every segment created, in order, including the first; nothing in this class removes entries.
    /// </summary>
    public List<GameObject> previousLines = new List<GameObject>();

    void Awake(){
        instance = this;
    }

    public void Play(){
        StartCoroutine(Begin());

        // Decay is started by name so that StopCoroutine with a string can stop it later.
        if(CurrentLevelInfo.instance.type == CurrentLevelInfo.LevelTypes.Race){
            StartCoroutine("SpeedDecay");
        }
    }

    public void Switch(){
        // Taps are dropped during a teleport and only count toward tapCount once firstGatePassed
        // is set.
        if(teleporting){
            return;
        }
        tapSound.Play();
        waitingInput = false;

        if(firstGatePassed){
            LifeStats.instance.tapCount++;
        }
    }

    IEnumerator Begin(){
        if(CurrentLevelInfo.instance.levelName == "Survival"){
            difficultyScaler.Play();
        }

        // Random.Range with ints excludes the maximum, so this is a coin flip: 0 aims at 315
        // degrees (left), 1 at 45.
        if(Random.Range(0,2) == 0){
            facingLeft = true;
            stretchLine.transform.eulerAngles = new Vector3(0f,315f,0f);
        }
        else{
            facingLeft = false;
            stretchLine.transform.eulerAngles = new Vector3(0f,45f,0f);
        }

        // Detaches the marker so that it moves in world space, independent of its former parent.
        endLocation.gameObject.transform.SetParent(null);

        // The line starts at local z -0.5 of the first segment, converted to world space.
        stretchLine.start = stretchLine.gameObject.transform.TransformPoint(new Vector3(0f,0f,-0.5f));
        stretchLine.enabled = true;

        previousLines.Add(stretchLine.gameObject);

        while(waitingInput){
            // Moves the marker along its forward axis at speed units per second until a tap.
            endLocation.position += endLocation.forward * speed * Time.deltaTime;
            yield return null;
        }

        var lastLine = stretchLine.gameObject.transform;
        // Destroys only the StretchLine component, which freezes this segment's shape; the
        // GameObject stays.
        Destroy(stretchLine);

        // Turns the marker the other way (45 if it was facing left, 315 otherwise), then flips the
        // flag to match.
        endLocation.eulerAngles = new Vector3(0f,facingLeft ? 45:315,0f);
        facingLeft = !facingLeft;

        var tempLine = Instantiate(line,endLocation.position,endLocation.rotation);
        previousLines.Add(tempLine);

        tempLine.transform.SetParent(lastLine);
        // Local offset on the old segment: x is 0.5 toward the new side, and z is 0.5 minus half
        // the new segment's x scale. For example, with an x scale of 0.4, z is 0.3.
        tempLine.transform.localPosition = new Vector3(facingLeft ? -0.5f : 0.5f, 0f, 0.5f - (tempLine.transform.localScale.x / 2));

        //Setup endLocation for the next iteration
        endLocation.SetParent(tempLine.transform);
        // Zeroing while parented snaps the marker onto the new segment's origin; unparenting both
        // afterwards keeps their world positions.
        endLocation.transform.localPosition = Vector3.zero;
        tempLine.transform.SetParent(null);
        endLocation.SetParent(null);
        endLocation.transform.localScale = defaultSize;

        // The new segment stretches from its own position to the marker.
        stretchLine = (tempLine.GetComponent<StretchLine>());
        stretchLine.target = endLocation;
        stretchLine.start = stretchLine.gameObject.transform.position;
        stretchLine.enabled = true;

        // Hands over to Loop, which repeats this turn for every later tap.
        StartCoroutine(Loop());
    }

    /// <summary>
    /// The same turn as in Begin; each pass starts a new Loop, so the chain continues until the
    /// coroutines are stopped.
    /// </summary>
    IEnumerator Loop(){
        // Re-arms the wait for the next tap.
        waitingInput = true;

        while(waitingInput){
            endLocation.position += endLocation.forward * speed * Time.deltaTime;
            yield return null;
        }

        var lastLine = stretchLine.gameObject.transform;
        Destroy(stretchLine);

        endLocation.eulerAngles = new Vector3(0f,facingLeft ? 45:315,0f);
        facingLeft = !facingLeft;

        var tempLine = Instantiate(line,endLocation.position,endLocation.rotation);
        previousLines.Add(tempLine);

        tempLine.transform.SetParent(lastLine);
        tempLine.transform.localPosition = new Vector3(facingLeft ? -0.5f : 0.5f, 0f, 0.5f - (tempLine.transform.localScale.x / 2));

        //Setup endLocation for the next iteration
        endLocation.SetParent(tempLine.transform);
        endLocation.transform.localPosition = Vector3.zero;
        tempLine.transform.SetParent(null);
        endLocation.SetParent(null);
        endLocation.transform.localScale = defaultSize;

        stretchLine = (tempLine.GetComponent<StretchLine>());
        stretchLine.target = endLocation;
        stretchLine.start = tempLine.transform.position;
        stretchLine.enabled = true;

        StartCoroutine(Loop());
    }

    public void Teleport(Vector3 position){
        // Ignored once dead. StopAllCoroutines below also ends SpeedDecay, which this method does
        // not restart.
        if(dead){
            return;
        }
        teleporting = true;

        soundFX.PlayOneShot(teleportIn);

        StopAllCoroutines();

        // Camera following is paused so that the DOMove tween can move the camera without Update
        // pulling it back.
        moveCamera.enabled = false;

        Destroy(stretchLine);

        // The new segment starts at the given point with the marker's current heading.
        var lastLine = Instantiate(line,position,endLocation.rotation);
        previousLines.Add(lastLine);

        //Setup last Line for the next iteration
        endLocation.SetParent(lastLine.transform);
        // Snaps the marker onto the new segment's origin, then detaches it, as in Loop.
        endLocation.transform.localPosition = Vector3.zero;
        endLocation.SetParent(null);
        

        stretchLine = (lastLine.GetComponent<StretchLine>());
        stretchLine.target = endLocation;
        stretchLine.start = lastLine.transform.position;
        stretchLine.enabled = true;

        // After 0.5 s the camera reaches its follow spot; the callback plays the exit sound,
        // resumes following and growth, and clears teleporting so that taps work again.
        moveCamera.transform.DOMove(moveCamera.GetPreferredPosition(),0.5f).SetEase(easing).OnComplete(()=>{
            soundFX.PlayOneShot(teleportOut);

            moveCamera.enabled = true;

            StartCoroutine(Loop());

            teleporting = false;
        });
    }

    /// <summary>
    /// After a 0.5 s grace period, lowers speed by 0.15 each second down to the 2.5 floor. For
    /// example, 3.0 goes to 2.85, 2.7, 2.55 and then 2.5, because 2.4 would be below the floor.
    /// </summary>
    IEnumerator SpeedDecay(){
        yield return new WaitForSeconds(0.5f);

        while(true){
            yield return new WaitForSeconds(1f);
			
			// Exact equality works because the floor is always set as the literal 2.5, never
			// reached by subtraction.
			if(!(speed == 2.5f)){
				if(speed - 0.15f < 2.5f)
					speed = 2.5f;
				else
					speed -= 0.15f;

				speedIndicator.UpdateIndicator();
			}
			else{
				// At the floor the coroutine stops itself, which works because it is always
				// started by name.
				StopCoroutine("SpeedDecay");
			}
		}
    }

    /// <summary>
    /// Stops decay first so that each boost gets a fresh 0.5 s grace. At the 9 cap it returns with
    /// decay stopped and does not restart it.
    /// </summary>
    public void SpeedBoost(){
        StopCoroutine("SpeedDecay");
        if(speed == 9f){
            return;
        }

        // Adds 0.4 up to the cap; for example, 8.8 becomes 9, not 9.2.
        if(speed + 0.4f > 9f){
            speed = 9f;
        }
        else{
            speed += 0.4f;
        }

        BackgroundColour.instance.SpeedBoostEffect();
        speedIndicator.UpdateIndicator();
        StartCoroutine("SpeedDecay");
    }

    /// <summary>
    /// Subtracts 0.8 down to the 2.5 floor; for example, 3.0 becomes 2.5, not 2.2. SpeedDecay is
    /// left as it is.
    /// </summary>
    public void CrippleSpeed(){
        if(speed == 2.5f){
            return;
        }

        if(speed - 0.8f < 2.5f){
            speed = 2.5f;
        }
        else{
            speed -= 0.8f;
        }

        BackgroundColour.instance.CrippleSpeedEffect();
        speedIndicator.UpdateIndicator();
    }

}
