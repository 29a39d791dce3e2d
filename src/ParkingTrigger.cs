/*
 * Ends the level once the player car parks in this trigger. In triggerParking mode, the car's
 * distance on entry sets the distance scale. While the car stays inside, its heading and distance
 * feed the ParkingAcurate display, until a slow, close car counts as parked. In
 * oneTimeTriggerParking mode, any stay counts as parked. Once parked, the static flag stops
 * further checks, and LounchLevelCompleteScreen runs after Delay seconds.
 */
using UnityEngine;

public class ParkingTrigger : MonoBehaviour
{
    public ParkingType _parkingType = ParkingType.triggerParking;
    public GameObject PlayerCar;
    /// <summary>
    /// Static, so it is shared by every ParkingTrigger and reset by each one's Start.
    /// </summary>
    public static bool parked;
    public float Delay = 3.0f;

    private bool IsinnerCollider;
    private GamePlay gamePlay;

    private bool parkingDifficultyMode;
    private float playerSpeed;

    private float minDistance = 1.0f;
    /// <summary>
    /// Minimum alignment between the car's and the slot's forward vectors; below it, the stay check
    /// is skipped.
    /// </summary>
    private float minDot = 0.8f;

    public enum ParkingType
    {
        rayCastParking,
        triggerParking,
        oneTimeTriggerParking
    }

    private void Start()
    {
        IsinnerCollider = false;
        gamePlay = (GamePlay) FindObjectOfType(typeof(GamePlay));

        parked = false;
    }

    public void OnTriggerEnter( Collider ParkingArea )
    {
        if (ParkingArea.gameObject.tag == "Player")
        {
            if (_parkingType == ParkingType.triggerParking)
            {
                PlayerCar = ParkingArea.transform.root.gameObject;

                var dif = PlayerCar.transform.position - this.transform.position;
                var distanceToForward = dif.magnitude;
                // The entry distance becomes the zero-accuracy end of the InverseLerp below.
                minDistance = distanceToForward;

                ParkingAcurate.manager.toggleVisible( true );
            }
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.transform.root.gameObject.tag != "Player")
            return;

        // Skips checks before the game starts and after any trigger has set parked.
        if (!gamePlay.GameStart || parked)
        {
            return;
        }

        if (_parkingType == ParkingType.triggerParking)
        {
            var dot = Vector3.Dot(PlayerCar.transform.forward, this.transform.forward);
            if (dot < minDot)
            {
                return;
            }

            var dotPct = Mathf.InverseLerp(minDot, 1.0f, dot);

            var dif = PlayerCar.transform.position - this.transform.position;
            var distanceToForward = dif.magnitude;
            // Example: a car that entered 5 units away and is now 0.4 away gives distPct 0.92,
            // above the 0.9 threshold; any distance beyond the entry distance clamps to 0.
            var distPct = Mathf.InverseLerp(minDistance, 0f, distanceToForward);

            // Dividing by 0.9 makes accuracy reach 1 at the 90% parking threshold.
            ParkingAcurate.manager.parkAccuracy = (distPct / 0.9f);
            ParkingAcurate.manager.showAccuracy();

            playerSpeed = PlayerCar.GetComponent<Rigidbody>().velocity.magnitude;

            // The int cast truncates, so any speed under 1 passes.
            if ((int)playerSpeed < 1 && distPct * 100.0f > 90.0f) // Rough Check
            {
                // Setting parked first keeps later stay calls from scheduling the screen again.
                parked = true;

                Invoke("LounchLevelCompleteScreen", Delay);
            }
        } else if ( _parkingType == ParkingType.oneTimeTriggerParking )
        {
            parked = true;

            Invoke("LounchLevelCompleteScreen", Delay);
        } else
        {
            Debug.Log("Parking condition Not Matched");
        }
    }

    public void OnTriggerExit( Collider ParkingArea )
    {
        if (ParkingArea.gameObject.tag == "Player")
        {
            if (_parkingType == ParkingType.triggerParking)
            {
                IsinnerCollider = false;

                ParkingAcurate.manager.toggleVisible(false);
            }
        }
    }

    public void LounchLevelCompleteScreen()
    {
        if (_parkingType != ParkingType.rayCastParking)
        {
            gamePlay.LevelComplete();
            this.gameObject.SetActive(false);
        } 
    }
}
