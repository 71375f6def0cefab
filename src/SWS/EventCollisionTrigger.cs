/*
 * Invokes myEvent when something enters its trigger or collides with it, each path switchable by
 * its flag; ApplyForce pushes back rigidbodies within 5 units.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SWS{
	public class EventCollisionTrigger : MonoBehaviour 
	{	
		public UnityEvent myEvent;
		
		public bool onTrigger = true;
		
		public bool onCollision = true;
		
		void OnTriggerEnter(Collider other)
		{
			if(!onTrigger)
				return;
			
			myEvent.Invoke();
		}
		
		void OnCollisionEnter(Collision other)
		{			
			if(!onCollision)
				return;
			
			myEvent.Invoke();
		}
	
		public void ApplyForce(int power)
		{
			Vector3 explosionPos = transform.position;
			float radius = 5.0F;
	        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
	        foreach (Collider hit in colliders){
				navMove nav = hit.GetComponent<navMove>();
				
				//stop navmove, disable its agent and make the collider solid
				if(nav != null){
					nav.Stop();
					hit.GetComponent<NavMeshAgent>().enabled = false;
					hit.isTrigger = false;
				}

	            Rigidbody rb = hit.GetComponent<Rigidbody>();	            
	            if (rb != null){
						// An upwardsModifier of 100 shifts the apparent origin of the blast
						// downward, so hits are lifted as well as pushed away; power sets the
						// force.
						rb.AddExplosionForce(power, explosionPos, radius, 100);
				}
	        }
		}
	}
}
