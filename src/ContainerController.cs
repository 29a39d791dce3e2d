/*
 * Counts how much cargo is still inside a container. ObjectFall reaches the data through the
 * static manager set in Awake, calling CargoFallen and CargoBackToContainer as pieces leave and
 * re-enter.
 */
using UnityEngine;

public class ContainerController : MonoBehaviour
{
    public ContainerData containerData;

    public static ContainerController manager;
    void Awake()
    {
        manager = this;
    }
}

[System.Serializable]
public class ContainerData
{
    public GameObject Cargo;
    public int TotalCargo;
    public int CargoFall;
    public int remainCargo;
    public int TargetPercentage;
    public Transform CargoParent;

    public int getRemainingCargo()
    {
        return remainCargo;
    }

    public void CargoFallen()
    {
        // Caps CargoFall at TotalCargo so remainCargo cannot go below zero.
        if (CargoFall == TotalCargo)
            return;

        CargoFall += 1;

        remainCargo = TotalCargo - CargoFall;

        getRemainingCargoPercentage();
    }

    public void CargoBackToContainer()
    {
        if (CargoFall == 0)
            return;

        CargoFall -= 1;

        remainCargo = TotalCargo - CargoFall;

        getRemainingCargoPercentage();
    }

    public bool getRemainingCargoPercentage()
    {
        float total = TotalCargo;
        float remain = remainCargo;

        float percent = (remain / total) * 100;

        Debug.Log((int)((TargetPercentage / 100f) * total) + " " + TargetPercentage + " " + remainCargo);

        // Example: 7 of 10 remaining gives 70, which meets a TargetPercentage of 70; the int cast
        // truncates, so 69.9 would fail.
        return ((int)percent >= TargetPercentage);
    }
}
