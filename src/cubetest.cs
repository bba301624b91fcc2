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
        Instantiate(cube, transform.position, Quaternion.identity);
    }
    public void btnClientRpc()
    {
        Instantiate(cube, transform.position, Quaternion.identity);
        
    }
    public void getbtn()
    {
      btnServerRpc();
      btnClientRpc();
    }

}
