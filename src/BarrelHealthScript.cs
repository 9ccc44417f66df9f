/*
 * Handles a barrel's explosion. DestroyBarrel disables the barrel's box collider, spawns an effect
 * just below it, and damages or blackens nearby objects on the enemy and TrainGuns layers. It then
 * darkens the barrel itself. Coroutines stop each effect's emission after seven seconds and set
 * off other barrels after 0.7 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BarrelHealthScript : MonoBehaviour {

	public float health = 100f;
	private float radius = 15f;
	public GameObject explosionParticle;
	public GameObject explosionParticleCos;
	private bool isCOBarrel;
	private GameObject exp;
	
	public void DestroyBarrel(){
		gameObject.GetComponent<BoxCollider>().enabled = false;
		Vector3 effectPosition = new Vector3(this.gameObject.transform.position.x ,this.gameObject.transform.position.y - 1 ,this.gameObject.transform.position.z );
		// A barrel set off by another barrel uses the alternate effect when one is assigned, and
		// the default effect otherwise.
		if (isCOBarrel && explosionParticleCos != null)
			exp = Instantiate(explosionParticleCos,effectPosition , Quaternion.identity) as GameObject;
		else
			exp = Instantiate(explosionParticle,effectPosition , Quaternion.identity) as GameObject;

		StartCoroutine(stopEmission(exp));
		int enemyLayer = LayerMask.NameToLayer("enemy");
		int trainGunsLayer = LayerMask.NameToLayer("TrainGuns");

		// The bit mask joins both layers, so only colliders on those layers within 15 units are
		// returned.
		Collider[] colliders = Physics.OverlapSphere (transform.position,radius,1 << enemyLayer | 1 << trainGunsLayer);
		
		foreach ( Collider co in colliders ){
			// The tag decides the reaction: enemies take 5000 damage at once, train guns explode
			// after 0.2 s, and barrels chain after 0.7 s.
			if ( co.gameObject.tag.Equals("enemy"))
				co.GetComponent<EnemySoldierScript> ().setDamage (5000f , co.transform.position , Vector3.zero , false);
			else if ( co.gameObject.tag.Equals("TrainGun"))
				StartCoroutine(startExplosion(co));
			else if ( co.gameObject.tag.Equals("Barrel"))
				StartCoroutine(startNewBarrelAnim(co));
		}
		
		gameObject.GetComponent<Renderer> ().material.color = Color.black;
		
	}

	private IEnumerator startNewBarrelAnim(Collider co){
		yield return new WaitForSeconds(.7f);
		// Marks the neighbour as chained before destroying it, so it picks the alternate effect.
		co.gameObject.GetComponent<BarrelHealthScript> ().setCoBarrel();
		co.gameObject.GetComponent<BarrelHealthScript> ().DestroyBarrel ();
	}

	private IEnumerator stopEmission(GameObject exp){
		yield return new WaitForSeconds (7.0f);
		// Turns off emission instead of destroying the effect object.
		ParticleEmitter[] effects = exp.GetComponentsInChildren<ParticleEmitter> ();
		foreach (ParticleEmitter pe in effects) {
			pe.emit = false;		
		}
	}

	private IEnumerator startExplosion(Collider co){
		yield return new WaitForSeconds(.2f);
		// Prefers the alternate effect whenever it is assigned, whether or not this barrel was
		// chained.
		if (explosionParticleCos == null)
			exp = Instantiate(explosionParticle, co.gameObject.transform.position , Quaternion.identity) as GameObject;
		else
			exp = Instantiate(explosionParticleCos, co.gameObject.transform.position , Quaternion.identity) as GameObject;
		
		StartCoroutine(stopEmission(exp));
		Renderer[] renderers = co.gameObject.GetComponentsInChildren<Renderer>();
		foreach ( Renderer rend in renderers){
			rend.material.color = Color.black;
		}
	}

	public void setCoBarrel(){
		isCOBarrel = true;
	}

}
