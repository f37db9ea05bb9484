/*
 * Drives a vehicle through Points in order, turning toward the current point and advancing within
 * range. At the last point, objects named "tank" or "Heli1" face the player and loop back to index
 * 0, and each also restarts its engine particle emission every frame from moveSpeed.
 */
using UnityEngine;
using System.Collections;


public class wayPoints2 : MonoBehaviour {
	public float moveSpeed = 3f;
	public int rotationSpeed = 120;
	public float range = 100;
	public float range2 = 100;
	private NavMeshAgent nav;
	private float next;
	Transform player;
	public Transform engineSpume;
	Transform targetobj;
	public float stop = 0;
	public Transform myTransform;
	public GameObject[] Points;
	public GameObject currentPoint;
	public gamecmanager gamecmanager;

	int index;
	bool isrun;
	void Start () {
		isrun = true;
		nav = GetComponent<NavMeshAgent>();
		myTransform = transform;
		index = 0;
		currentPoint = Points[index];
		targetobj = currentPoint.transform;
		

		gamecmanager = GameObject.Find("Stats").GetComponent<gamecmanager>();
		player=GameObject.FindWithTag("Player").transform;

	}
	
	void Update () {
	
		if(isrun){
		
		
		
						float dist = Vector3.Distance(myTransform.position,  targetobj.position);

		if(((dist <= range2) && (dist>=range))){

		} else if(dist <= range && dist > stop){


			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position -myTransform.position), rotationSpeed * Time.deltaTime);
			
			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
		} else if(dist <= stop){
			
			
			// For other names the index stays on the last point, so this branch repeats every
			// frame while the vehicle sits there.
			if(index >= Points.Length-1){

				if(gameObject.name == "tank" || gameObject.name=="Heli1"){
								myTransform.LookAt(player.transform.position);
								wait();
								index = 0;
				}
					
			}
			else{
				wait();
				index++;

			}

			currentPoint = Points[index];
									
			targetobj = currentPoint.transform;

		}
		
		}
		
		
		// Sets the emission to the speed's magnitude, e.g. a moveSpeed of -3 gives 3 particles,
		// then emits once each frame.
		if(engineSpume != null){
			engineSpume.particleEmitter.minEmission= Mathf.Abs(moveSpeed);
			engineSpume.particleEmitter.maxEmission= Mathf.Abs(moveSpeed);
			engineSpume.particleEmitter.Emit();
		}
		
	}
	public void wait(){
		StartCoroutine(WaitFiveSeconds());

	}
	
	IEnumerator WaitFiveSeconds(){
		
		yield return new WaitForSeconds(5);
	}
}
