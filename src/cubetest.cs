using UnityEngine;

public class cubetest : MonoBehaviour
{
  
    [SerializeField]public GameObject cube;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// These are plain local calls despite the names, so getbtn spawns two cubes on this machine
    /// only.
    /// </summary>
    public void btnServerRpc()
    {
        GameObject b6=Instantiate(cube, transform.position, Quaternion.identity);
    }
    public void btnClientRpc()
    {
        GameObject b6 = Instantiate(cube, transform.position, Quaternion.identity);
        
    }
    public void getbtn()
    {
      btnServerRpc();
      btnClientRpc();
    }

}
