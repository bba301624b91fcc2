/*
 * Runs a bullet's local lifetime: Start schedules its removal after three seconds and spawns its
 * muzzle flash and trail. Each frame, Update sweeps a small sphere a short way ahead along the
 * velocity, and on the first hit it swaps the bullet for a blast effect.
 */
using UnityEngine;
using Mirror;

public class Bullet : NetworkBehaviour
{
    public GameObject pFlash;
    public GameObject pTrail;
    public GameObject pBlastWave;
    void Start()
    {
        Destroy(gameObject, 3f);
        if(pFlash != null)
        {
            pFlash = Instantiate(pFlash, transform.position, transform.rotation);
            Destroy(pFlash, 1f);
        }
        if(pTrail != null)
        {
            pTrail = Instantiate(pTrail, transform.position, transform.rotation);
            // Parenting the trail makes it follow the bullet, and it is destroyed along with it.
            pTrail.transform.parent = transform;
        }
        
    }

    void Update()
    {
        // 计算子弹的朝向向量
        Vector3 moveDirection = GetComponent<Rigidbody>().velocity.normalized;

        RaycastHit hit;

        // 检测子弹前方是否有碰撞体
        if (pBlastWave != null && Physics.SphereCast(transform.position, 0.15f, moveDirection, out hit, 0.2f))
        {
            pBlastWave = Instantiate(pBlastWave, transform.position, transform.rotation);
            Destroy(pBlastWave, 1.6f);
            Destroy(gameObject);
        }
    }
}
