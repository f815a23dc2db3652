/*
 * Runs one shot on the body the cue stick strikes. A trigger hit from the Cue Stick pushes this
 * body, hides the stick, and half a second later raises the static stop flag. While stop is set,
 * Update waits until every tracked body is below 0.5 speed, then zeroes them all, judges a foul
 * from what was touched, and starts endShot. OnCollisionEnter records the first numbered ball this
 * body hits.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ball : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Looked up by name on each strike so it can be stopped and deactivated.
    /// </summary>
    GameObject danda;

    /// <summary>
    /// Found once at Start; a ball not found then, or destroyed later, compares equal to null and
    /// is skipped by every check in Update.
    /// </summary>
    GameObject ball1;
    GameObject ball2;
    GameObject ball3;
    GameObject ball4;
    GameObject ball5;
    GameObject ball6;
    GameObject ball7;
    GameObject ball8;
    GameObject ball9;
    /// <summary>
    /// Set when this body hits any numbered ball during the current shot; Update reads and clears
    /// it once motion stops.
    /// </summary>
    bool tch;
    /// <summary>
    /// Static, so every instance of this script shares it; clearing it in Update makes the
    /// end-of-shot work run once per shot.
    /// </summary>
    public static bool stop;
    public AudioClip BallHitSound;
    
    public virtual void  Start()
    {
        stop = false;
        ball1 = GameObject.Find("ball_1");
        ball2 = GameObject.Find("ball_2");
        ball3 = GameObject.Find("ball_3");
        ball4 = GameObject.Find("ball_4");
        ball5 = GameObject.Find("ball_5");
        ball6 = GameObject.Find("ball_6");
        ball7 = GameObject.Find("ball_7");
        ball8 = GameObject.Find("ball_8");
        ball9 = GameObject.Find("ball_9");
    }

    public virtual void  Update()
    {
        // Each ball check below returns early, so this test repeats every frame until all bodies
        // are below 0.5 at the same time.
        if (stop)
            if ( rigidbody.velocity.magnitude < 0.5f)
            {
                if(ball8 != null)
                    if (ball8.rigidbody.velocity.magnitude >= 0.5f)
                    {
                        return;
                    }

                if (ball1 != null)
                    if (ball1.rigidbody.velocity.magnitude >= 0.5f) { return; }
                if (ball2 != null)
                    if (ball2.rigidbody.velocity.magnitude >= 0.5f) { return; }
                if (ball3 != null)
                    if (ball3.rigidbody.velocity.magnitude >= 0.5f) { return; }
                if (ball4 != null)
                    if (ball4.rigidbody.velocity.magnitude >= 0.5f) { return; }
                if (ball5 != null)
                    if (ball5.rigidbody.velocity.magnitude >= 0.5f) { return; }
                if (ball6 != null)
                    if (ball6.rigidbody.velocity.magnitude >= 0.5f) { return; }
                if (ball7 != null)
                    if (ball7.rigidbody.velocity.magnitude >= 0.5f) { return; }
                if (ball9 != null)
                    if (ball9.rigidbody.velocity.magnitude >= 0.5f) { return; }                

                // Cleared first so later frames do not repeat this block and start endShot again.
                stop = false;
                Controller.fs = true;
                // Remaining motion under 0.5 is zeroed on every body so the next shot starts from
                // rest.
                rigidbody.velocity = Vector3.zero;
                rigidbody.angularVelocity = Vector3.zero;

                
                if (ball8 != null)
                {
                    ball8.rigidbody.velocity = Vector3.zero;
                    ball8.rigidbody.angularVelocity = Vector3.zero;
                }

                if (ball1 != null)
                {
                    ball1.rigidbody.velocity = Vector3.zero;
                    ball1.rigidbody.angularVelocity = Vector3.zero;
                }
                if (ball2 != null)
                {
                    ball2.rigidbody.velocity = Vector3.zero;
                    ball2.rigidbody.angularVelocity = Vector3.zero;
                }
                if (ball3 != null)
                {
                    ball3.rigidbody.velocity = Vector3.zero;
                    ball3.rigidbody.angularVelocity = Vector3.zero;
                }
                if (ball4 != null)
                {
                    ball4.rigidbody.velocity = Vector3.zero;
                    ball4.rigidbody.angularVelocity = Vector3.zero;
                }
                if (ball5 != null)
                {
                    ball5.rigidbody.velocity = Vector3.zero;
                    ball5.rigidbody.angularVelocity = Vector3.zero;
                }
                if (ball6 != null)
                {
                    ball6.rigidbody.velocity = Vector3.zero;
                    ball6.rigidbody.angularVelocity = Vector3.zero;
                }
                if (ball7 != null)
                {
                    ball7.rigidbody.velocity = Vector3.zero;
                    ball7.rigidbody.angularVelocity = Vector3.zero;
                }
                if (ball9 != null)
                {
                    ball9.rigidbody.velocity = Vector3.zero;
                    ball9.rigidbody.angularVelocity = Vector3.zero;
                }

                // No numbered ball was touched during the shot; only mode 0 records that as
                // Controller.foul.
                if (!tch)
                {
                    if (Global.mode == 0)
                        Controller.foul = true;
                    tch = false;
                    Debug.Log("NOT TOUCHEDDDD");
                }
                else
                    tch = false;

                StartCoroutine(endShot());   
            }                    
    }

    /// <summary>
    /// Waits 1.5 seconds of scaled time. With a win flag it sets isGameOver and timeScale 0, which
    /// also halts physics; otherwise it sets Controller.next.
    /// </summary>
    public virtual IEnumerator endShot()
    {
        yield return new WaitForSeconds(1.5f);      

        if (Controller.p1win || Controller.p2win)
        {
            Controller.isGameOver = true;
            Time.timeScale = 0;
        }
        else
            Controller.next = true;
    }

    public virtual void  OnCollisionEnter( Collision collision)
    {
        if (collision.gameObject.name == "ball_1" || collision.gameObject.name == "ball_2" || collision.gameObject.name == "ball_3" ||
           collision.gameObject.name == "ball_4" || collision.gameObject.name == "ball_5" || collision.gameObject.name == "ball_6" || collision.gameObject.name == "ball_7" ||
           collision.gameObject.name == "ball_8" || collision.gameObject.name == "ball_9")
        {            
            // Only the first contact of a shot is judged, because tch is set true right after. If
            // that first ball is ball_9 while Controller.p9 is false, mode 0 records a foul.
            if (!tch)
            {                
                if(collision.gameObject.name == "ball_9" && !Controller.p9)
                {
                    if(Global.mode == 0)
                        Controller.foul = true;
                    Debug.Log("WRONG BALL");  
                }
            }
            tch = true;            
        }
    }

    /// <summary>
    /// Unity runs this as a coroutine because it returns IEnumerator. Force is horizontal: aim
    /// direction times Controller.power times the current player's clevel, times 1.5.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter( Collider collision)
    {        
        if (collision.gameObject.name == "Cue Stick")
        {
            danda = GameObject.Find("Cue Stick");
            if(PlayerPrefs.GetInt("sound") == 0)
            audio.PlayOneShot(BallHitSound);
            // Example: dir (0.6, 0, 0.8) with power 10 and clevel1 2 gives force (18, 0, 24); the
            // y part of dir is not used.
            if (Controller.player1)
                rigidbody.AddForce((Controller.dir.x * Controller.power * Controller.clevel1) * 1.5f, 0, (Controller.dir.z * Controller.power * Controller.clevel1) * 1.5f);
            else
                rigidbody.AddForce((Controller.dir.x * Controller.power * Controller.clevel2) * 1.5f, 0, (Controller.dir.z * Controller.power * Controller.clevel2) * 1.5f);

            // A deactivated stick cannot enter this trigger again during the shot.
            danda.rigidbody.velocity = Vector3.zero;
            danda.rigidbody.angularVelocity = Vector3.zero;
            danda.SetActive(false);
            // The delay gives this body time to gain speed before Update tests for rest. Without
            // it, stop could find the body still under 0.5 and end the shot at once.
            yield return new WaitForSeconds(0.5f);
            stop = true;
        }
    }    
}
