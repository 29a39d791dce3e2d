/*
 * On a cargo piece, leaving a Container-tagged trigger counts it as fallen and unparents it;
 * entering counts it back and reparents it under CargoParent.
 */
using UnityEngine;

public class ObjectFall : MonoBehaviour
{
    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Container")
        {
            ContainerController.manager.containerData.CargoFallen();
            this.transform.parent = null;
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Container")
        {
            ContainerController.manager.containerData.CargoBackToContainer();
            this.transform.parent = ContainerController.manager.containerData.CargoParent;
        }
    }
}
