/*
 * Spins the object every frame by rotationSpeed in degrees per second, independent of frame rate.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    [SerializeField] private Vector3 rotationSpeed = new Vector3(0, 150, 0);
    private void Update()
    {
        transform.Rotate(rotationSpeed * Time.deltaTime); 
    }
}
