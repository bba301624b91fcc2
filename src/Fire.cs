/*
 * Fires bullets with a one-second cooldown and 60 rounds. A click on the owning client sends
 * CmdShoot, and if the server accepts it, Rpcshot spawns and pushes a bullet from the muzzle point
 * on every client.
 */
using UnityEngine;
using Mirror;
public class Fire : NetworkBehaviour
{
    public GameObject bullet;
    public GameObject point;
    public float speed=500;
    private float _coolDownTime = 0f;
    private int _bulletNum = 60;
    private float _serverLastShotTime = float.NegativeInfinity;
    private int _serverBulletNum = 60;
    void Update()
    {
        _coolDownTime += Time.deltaTime;
        if (isLocalPlayer && Input.GetMouseButtonDown(0) && _coolDownTime >= 1f && _bulletNum > 0)
        {
            _coolDownTime = 0;
            _bulletNum = _bulletNum - 1;
            CmdShoot();
        }
    }

    [Command]
    void CmdShoot()
    {
        // The server repeats the checks with its own timer and count, so a command arriving within
        // a second of the last one, or after 60 shots, is dropped.
        if (Time.time - _serverLastShotTime < 1f || _serverBulletNum <= 0)
        {
            return;
        }
        _serverLastShotTime = Time.time;
        _serverBulletNum = _serverBulletNum - 1;
        Rpcshot();
        
    }
    [ClientRpc]
    void Rpcshot()
    {   Debug.Log("1111");
        GameObject bulletObject = Instantiate(bullet, point.transform.position, point.transform.rotation);
        bulletObject.GetComponent<Rigidbody>().AddForce(bulletObject.transform.forward * speed);
    }   
}
