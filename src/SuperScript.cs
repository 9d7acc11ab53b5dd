/*
 * An empty component with no fields and no behaviour.
 */
using UnityEngine;

public class SuperScript : MonoBehaviour
{
	
	


    public SuperScript()
    {
    }

    void Start()
    {
        
    }
    
    void Update()
    {
        
    }
}
