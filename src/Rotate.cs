/*
 * Spins the object about one chosen Euler axis at a steady rate and holds the other two axes at
 * their start values. OnEnable seeds the running angle from the chosen axis's start value. Each
 * FixedUpdate then writes the local or world rotation and advances that angle.
 */
using UnityEngine;
public class Rotate : MonoBehaviour
{
    public enum ConstraintAxis
    {
        X,
        Y,
        Z
    }
    public ConstraintAxis axis;
    public float Speed;
    /// <summary>
    /// Running angle in degrees for the chosen axis. It changes by Speed per second and is reset
    /// each time the component is enabled.
    /// </summary>
    private float CurrentAngle;
    public float startX, startY, startZ;
    public bool isLocalRotation;
 
    void OnEnable ()
    {
        switch (axis)
        {
            case ConstraintAxis.X:
                CurrentAngle = startX; 
                break;           
            case ConstraintAxis.Y:
                CurrentAngle = startY; 
                break;            
            case ConstraintAxis.Z:
                CurrentAngle = startZ;
                break;
        }
    }
 
    void FixedUpdate ()
    {
        switch (axis)
        {
            case ConstraintAxis.X:
            {
                Vector3 v = new Vector3(CurrentAngle,startY,startZ);
 
                if(isLocalRotation)
                    transform.localRotation = Quaternion.Euler(v);
                else
                    transform.rotation = Quaternion.Euler(v);
 
                break;
            }       
            case ConstraintAxis.Y:
            {
                Vector3 v = new Vector3(startX,CurrentAngle,startZ);
 
                if(isLocalRotation)
                    transform.localRotation = Quaternion.Euler(v);
                else
                    transform.rotation = Quaternion.Euler(v);
 
                break;
            }          
            case ConstraintAxis.Z:
            {
                Vector3 v = new Vector3(startX,startY,CurrentAngle);
 
                if(isLocalRotation)
                    transform.localRotation = Quaternion.Euler(v);
                else
                    transform.rotation = Quaternion.Euler(v);
 
                break;
            }
        }
        // The angle advances after the rotation is written, so the first physics step shows the
        // start angle; for example, Speed 90 with a 0.02 s step adds 1.8 degrees per step.
        CurrentAngle +=Speed*Time.deltaTime;
    }
}
