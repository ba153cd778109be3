/*
 * Deactivates its game object, which stays in the scene, instead of destroying it.
 */
using UnityEngine;

public class DestroyTower : MonoBehaviour
{
    
    public void Destroy()
    {
        this.gameObject.SetActive(false);
    }
}
