using UnityEngine;
/// <summary>
/// 自身旋转
/// </summary>
public class RotateSelf : MonoBehaviour
{
    /// <summary>
    /// 旋转速度
    /// </summary>
    public float speed = 2f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {

        // Runs in FixedUpdate, so speed is degrees per physics step; 2 at the default 50 steps a
        // second is 100 degrees a second.
        transform.Rotate(Vector3.forward*speed);
	}
}
