/*
 * Turns the view with the mouse, but only once move's static localPlayer flag is set: horizontal
 * motion yaws the player transform, and vertical motion pitches this object.
 */
using UnityEngine;
using Mirror;
public class CameraCtrl : NetworkBehaviour
{
    public Transform player;
    public float mouseSensitivity = 500f;
    private float mouseX;
    private float mouseY;
    public float xRotation=0;
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {if (move.localPlayer) {
            rotate();}
     
    }

    void rotate()
    {
        //鼠标输入乘以灵敏度和时间差
        mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;
        //鼠标上下移动控制绕X轴旋转，并限制在-15到20度之间
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -15f, 20f);
        player.Rotate(Vector3.up * mouseX);
        // Pitch is set as a local rotation, so it stacks on the parent's yaw.
        transform.localRotation = Quaternion.Euler(xRotation, 0, 0);//Hierarchy中的父子关系
    }
}
