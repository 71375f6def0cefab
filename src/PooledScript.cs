/*
 * Keeps a pool of inactive copies of bloodObj and reuses them. Every fireTime seconds it activates
 * the first inactive copy at this object's position and rotation.
 */
using UnityEngine;
using System.Collections.Generic ;

public class PooledScript : MonoBehaviour 
{



	
	
	public GameObject bloodObj;


	public float fireTime = 0.5f;

	
	public int pooledAmount = 20;
	
	
	List<GameObject>bloodObjs;
	
	
	
	void OnEnable () 
	{
		
		
		
		
		
		
		if(bloodObjs == null)
			bloodObjs = new List<GameObject>(); 
		
		// Starting at the current count tops the pool up to pooledAmount, so enabling the object
		// again does not duplicate copies. When every copy is active, Fire shows nothing.
		for (int i = bloodObjs.Count; i < pooledAmount; i++) 
		{ 
			
			GameObject obj = Instantiate(bloodObj);
			obj.SetActive(false);
			
			bloodObjs.Add(obj); 
			
			
			
			
		}
		
		InvokeRepeating("Fire",fireTime,fireTime);
		
	}




	void OnDisable()
	{
		
		
		CancelInvoke();
		
		
	}




	void Fire () 
	{
		
		
		
		for (int i = 0; i < bloodObjs.Count; i ++)
			
		{ 
			
			
			
			if(!bloodObjs[i].activeInHierarchy) 
				
			{
				
				bloodObjs[i].transform.position = transform.position;
				bloodObjs[i].transform.rotation = transform.rotation;
				bloodObjs[i].SetActive(true);
				
				break;
				
			} 
			
			
		} 
		
		
		
	}
	
	

	

}
