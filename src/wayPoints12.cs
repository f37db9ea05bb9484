/*
 * Patrols randomly chosen Points for objects tagged "Flesh" or named "SoldierNPC(Clone)". On
 * reaching a point, the enemy stops for 3 seconds to face the player, play the firing animation
 * and deal takeDamage once through gamecmanager, then runs to a new random point.
 */
using UnityEngine;
using System.Collections;


public class wayPoints12 : MonoBehaviour {
	public float moveSpeed = 3f;
	public int rotationSpeed = 120;
	public float range = 100;
	public float range2 = 100;
	private float next;
	public bool fire;
	Transform player;
	Transform targetobj;
	public float stop = 0;
	public Transform myTransform;
	public GameObject[] Points;
	public GameObject currentPoint;

	public GameObject Canon;

	public float takeDamage = 1f;
public gamecmanager gamecmanager;
public GameObject objWithAnim;

	
	int index;
	/// <summary>
	/// Cleared while WaitFire runs, which halts movement in Update.
	/// </summary>
	bool isrun;
	bool isshoot;
	void Start () {
		Canon.SetActive(false);
		isrun = true;
		isshoot = false;
		myTransform = transform;
		// Random.Range with int bounds excludes the upper one, so Points.Length picks any point.
		index = Random.Range(0,Points.Length);
		currentPoint = Points[index];
		targetobj = currentPoint.transform;

		fire =false;
		gamecmanager = GameObject.Find("Stats").GetComponent<gamecmanager>();


		player=GameObject.FindWithTag("Player").transform;

	}
	
	void Update () {


if(isrun){


		if(gameObject.tag == "Flesh" || gameObject.name=="SoldierNPC(Clone)"){
			
						float dist = Vector3.Distance(myTransform.position,  targetobj.position);
						
						// Between range and range2 the enemy stands still.
						if(((dist <= range2) && (dist>=range))){
							
						} else if(dist <= range && dist > stop){
							
							
							myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position -myTransform.position), rotationSpeed * Time.deltaTime);
							
							myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
							
							
						} else if(dist <= stop){
				
				
				
							
							// Both branches fire and pick a random index, which may be the same
							// point again. In that case dist stays at or under stop, so the enemy
							// fires again once WaitFire ends.
							if(index >= Points.Length-1){
								
									wait();
								index = Random.Range(0,Points.Length);
								
							}else{
								
								wait();
								index = Random.Range(0,Points.Length);
								
							}

							
						currentPoint = Points[index];
						
						
						targetobj = currentPoint.transform;
						
					}
					
					
			
		}

		
	}
	
	}
	public void wait(){
		StartCoroutine(WaitFire());

	}
	
	IEnumerator WaitFire(){
		

		if(gameObject.tag == "Flesh"  || gameObject.name=="SoldierNPC(Clone)"){

			isrun=false;
		objWithAnim.animation.Play("Fire_standing");

		Canon.SetActive(true);
		// Sets the static gate so this hit lands; DecreasePlayerHp clears it.
		gamecmanager.Damaged = true;
		gamecmanager.DecreasePlayerHp(takeDamage);
		gamecmanager.BloodEfctWait();
		myTransform.LookAt(player.transform.position);
		
		// Scaled-time wait, so the enemy stays stopped while the game is frozen.
		yield return new WaitForSeconds(3);

		Canon.SetActive(false);
		
		objWithAnim.animation.Play("Run");

		gamecmanager.Damaged = false;

			isrun=true;
		}
		
	}


	/// <summary>
	/// Receives "MoveTowardsPlayer" messages sent to this object; it only logs.
	/// </summary>
	public void MoveTowardsPlayer(){
		
		Debug.Log("this is me");

	}

}
