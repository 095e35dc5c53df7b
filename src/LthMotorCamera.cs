/*
 * Orbit camera run by a four-state machine in LateUpdate. Space moves it from the locked pose
 * toward startLookPos, where mouse drags move it around a circle (or a sphere when cicle is set)
 * of radius r, with inertia after release. Space again eases it back to backPos while its look
 * point glides to lockLookAtPos. The orbit position is computed in world coordinates around the
 * origin, while the camera keeps looking at target.
 */
using UnityEngine;

public class LthMotorCamera : MonoBehaviour {

    public Transform target;
    Vector3 lastPos;
    Vector3 diff;
    bool inertia = false;
    float xangle;
    enum State
    {
        locked,
        toStartPos,
        look,
        backToLocked
    }
    State state;
    public Transform backPos;
    public Transform startLookPos;
    bool startMove = false;
    public Transform lockLookAtPos;
    Vector3 currentLookAtPos;
    public bool cicle = false;
    public float r = 5;
	// Use this for initialization
	void Start () {
        state = State.locked;
	}
	
	void LateUpdate () {
        switch (state)
        {
            case State.locked:
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    state = State.toStartPos;
                }
                break;
            case State.toStartPos:
                // Fixed factors close a set fraction of the remaining gap each frame, so the
                // approach slows as it nears and depends on frame rate; the state changes once
                // within 0.01 units.
                transform.position = Vector3.Slerp(transform.position, startLookPos.position, 0.1f);
                transform.rotation = Quaternion.Lerp(transform.rotation, startLookPos.rotation, 0.2f);
                if (Vector3.Distance(transform.position, startLookPos.position) < 0.01f)
                {
                    state = State.look;
                    // Recovers the orbit angle from x, assuming the camera sits on the radius-r
                    // circle. Acos gives 0..π, and a ratio beyond ±1 yields NaN.
                    xangle = Mathf.Acos(transform.position.x / r);
                    diff = Vector3.zero;
                    inertia = false;
                    startMove = false;
                }
                break;
            case State.look:
                if (Input.GetMouseButtonDown(0))
                {
                    startMove = true;
                    inertia = false;
                    lastPos = Input.mousePosition;
                }
                else if (Input.GetMouseButton(0))
                {
                    if (startMove)
                    {
                        diff = Input.mousePosition - lastPos;
                        lastPos = Input.mousePosition;
                        // Turns pixels into radians of orbit and units of height: a 100-pixel
                        // horizontal drag turns the orbit by 0.5 radians.
                        diff *= 0.005f;
                        SetPos(diff);
                    }
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    startMove = false;
                    inertia = true;
                }
                if (inertia)
                {
                    // After release, each frame keeps 95% of the last step and reapplies it;
                    // SetPos ends inertia once the step falls below 0.001.
                    diff = Vector3.Lerp(diff, Vector3.zero, 0.05f);
                    SetPos(diff);
                }
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    state = State.backToLocked;
                    // Keeps the current look point so the return can blend it toward lockLookAtPos
                    // instead of snapping.
                    currentLookAtPos = target.position;
                }
                transform.LookAt(target);
                break;
            case State.backToLocked:
                transform.position = Vector3.Slerp(transform.position, backPos.position, 0.1f);
                transform.LookAt(currentLookAtPos);
                currentLookAtPos = Vector3.Lerp(currentLookAtPos, lockLookAtPos.position, 0.12f);
                if (Vector3.Distance(transform.position, backPos.position) < 0.01f)
                {
                    state = State.locked;
                }
                break;
        }
	}

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(target.position, r);
    }

    /// <summary>
    /// Solves z from x²+y²+z²=r² in sphere mode, or x²+z²=r² otherwise with y ignored. It returns
    /// false with z 0 when no positive square is left, and puts z on the side given by sin(xangle).
    /// Example: r 5, x 3 in circle mode gives z 4, or −4 when sin(xangle) is negative.
    /// </summary>
    bool calcZ(float x, float y,out float z)
    {
        float zSquared;
        if (cicle)
        {
            zSquared = r * r - x * x - y * y;
        }
        else
        {
            zSquared = r * r - x * x;
        }
        if (zSquared <= 0)
        {
            z = 0;
            return false;
        }
        z = Mathf.Sqrt(zSquared);
        if (Mathf.Sin(xangle) < 0)
        {
            z = -z;
        }
        return true;
    }

    void SetPos(Vector3 diff)
    {
        // A horizontal drag changes the orbit angle. A vertical drag changes height, which is
        // clamped to 0..2.
        xangle -= diff.x;
        float x = r * Mathf.Cos(xangle);
        float y = Mathf.Clamp(transform.position.y - diff.y, 0, 2);
        float z;
        // With no valid z, the position stays unchanged this frame even though xangle has already
        // moved.
        if (calcZ(x, y, out z))
        {
            transform.position = new Vector3(x, y, z);

        }

        if (diff.magnitude < 0.001f)
        {
            inertia = false;
        }
    }
}
