/*
 * Breaks an object apart: addExlosiveComponent hides every DisabledObject and turns each
 * ExplosiveObject into a detached physics body. After 0.1 seconds, TriggerExplosion pushes the
 * pieces away from this transform and spawns the effect.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    public GameObject[] ExplosiveObject;
    public GameObject[] DisabledObject;
    public GameObject ExplosionFx;

    // Use this for initialization
    void Start()
    {
    }

    public void addExlosiveComponent()
    {
        foreach (GameObject objs in DisabledObject)
            objs.SetActive(false);

        foreach (GameObject objs in ExplosiveObject)
        {
            objs.AddComponent<Rigidbody>();
            objs.AddComponent<MeshCollider>().convex = true;

            objs.transform.parent = null;
        }

        // TriggerExplosion relies on each ExplosiveObject already carrying the Rigidbody added
        // above.
        Invoke("TriggerExplosion", 0.1f);
    }

    public void TriggerExplosion()
    {
        foreach (GameObject objs in ExplosiveObject)
            objs.GetComponent<Rigidbody>().AddExplosionForce(10, this.transform.position, 10.0f, 0f, ForceMode.Impulse);

        // The effect is parented to the first explosive piece, so it moves with that piece.
        Instantiate(ExplosionFx, ExplosiveObject[0].transform.position, ExplosiveObject[0].transform.rotation, ExplosiveObject[0].transform);

    }
}
