/*
 * Applies drive, braking and damping to the train's rigidbody each physics step, using
 * maxSpeedMult, brake, boost and revers as written by CameraController's GUI. Trigger tags finish
 * the game, report a win, or switch the camera's first-person-only mode.
 */
using UnityEngine;

public class Locomotive : MonoBehaviour
{
    public float maxSpeed;
    public float maxAccel;
    public float accelIncrease;
    public float accel;
    public AudioClip train_move;
    public Transform[] wagons;
    private Rigidbody[] wagonsRBody;

    private Rigidbody rbody;

    private Transform tform;

    public float maxSpeedMult;

    public bool gameIsFinish = false;

    public CameraController cc;

    public float brake;
    public bool boost = false;
    public bool revers = false;

    void Awake()
    {
        rbody = rigidbody;
        tform = transform;
    }

    void Start()
    {
        wagonsRBody = new Rigidbody[wagons.Length];
        for (int i = 0; i < wagons.Length; i++)
        {
            wagonsRBody[i] = wagons[i].rigidbody;
        }
    }

    void FixedUpdate()
    {
        Vector3 localVelo = tform.InverseTransformDirection(rbody.velocity);
        float velo = localVelo.magnitude;

        int sign = revers ? -1 : 1;
        if (!gameIsFinish)
        {
            // Accel first decays by an eighth of accelIncrease per second, before throttle is
            // applied.
            accel -= Time.deltaTime * accelIncrease * Mathf.Sign(accel) / 8;
            // Below maxSpeed * maxSpeedMult, accel grows up to maxAccel in magnitude; above it,
            // accel decays by half of accelIncrease per second. Boost then forces twice maxAccel.
            if (brake == 1)
            {
                if (velo < maxSpeed * maxSpeedMult)
                {
                    if (Mathf.Abs(accel) < maxAccel)
                    {
                        accel += Time.deltaTime * accelIncrease * sign;
                    }
                }
                else
                {
                    accel -= Time.deltaTime * accelIncrease * Mathf.Sign(accel) / 2;
                }

                if (boost)
                {
                    accel = maxAccel * 2 * sign;
                }

                rbody.AddForce(tform.up * rbody.mass * accel * Time.deltaTime);
            }
            else
            {
                accel -= accel / 100;
                // Here brake - 1 is negative, so the force opposes the drive. At brake 0 and
                // velocity maxSpeed, the factor is (0.2 + 1) * -1, that is -1.2.
                rbody.AddForce(tform.up * rbody.mass * accel * maxSpeedMult * (0.2f + velo / maxSpeed) * (brake - 1) * Time.deltaTime);
            }
            for (int i = 0; i < wagons.Length; i++)
            {
                wagonsRBody[i].angularVelocity -= wagonsRBody[i].angularVelocity * 0.1f;
            }
        }
        // This runs even after the game ends, removing 2% of velocity per step so the train coasts
        // to rest.
        rbody.velocity -= rbody.velocity*0.02f;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Finish"))
        {
            gameIsFinish = true;

            NGameMenu.Instance.OnWon();
        }
        else if (col.CompareTag("fpOnly"))
        {
            cc.fpOnly = true;
        }
        else if (col.CompareTag("notFpOnly"))
        {
            cc.fpOnly = false;
        }
        if (col.CompareTag("Ground"))
        {
            gameIsFinish = true;
        }
    }
}
