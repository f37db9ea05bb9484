using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class EnemyAione : MonoBehaviour {
	
	NavMeshAgent nav; // the agent assigned to the Navmesh
	public float moveSpeed = 3;     // move speed
	public int rotationSpeed = 120;
	float next;

	public bool fire = false;

	public float range=100;
	public float range2=100;

	private Transform player; 		     // this transforms variable is going to hold the reference to our player position
	private Transform targetobj; 		 // this transforms variable is going to store the target
	public float stop;           // stop moving to target point when we are this close to the point
	
	public Transform myTransform; 	     // current transform data of this enemy
	
	public GameObject[] Points;		// array of points
	public GameObject currentPoint;	// current points
	private int index = 0;			// Index of the points

	private int counter=0;

	public bool is_attack = false;

	private bool isrun;
	private bool isshoot;

	private bool is_shooting;
 	public GameObject ObjWithAnims;

	public GameObject Canon;

	void Start()
	{
        Canon.SetActive(false);

		isrun = true;
		isshoot = false;

		myTransform = transform; 					// assign this game object position
		index = 0;						// initialize the index
		currentPoint = Points[index];	// current points
		targetobj = currentPoint.transform; 				// asigned this points as target means actual position

		fire = false;

		player = GameObject.FindWithTag("Player").transform; 	// player position

	
	}

	// Update is called once per frame
	void Update ()
	{
		if (isrun)
		{

			float dist=Vector3.Distance(myTransform.position, targetobj.position); // get distance between this object and target
			
			// The enemy stands idle between range and range2. With both at 100, that is only an
			// exact distance of 100.
			if(dist <= range2 && dist >= range)
			{
			}
			else if (dist <= range && dist > stop)
			{
				ObjWithAnims.animation.Play("Walking");
				
				// Slerp clamps t to 1. At 120 and 60 fps, t is 2, so the turn is effectively
				// instant.
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed*Time.deltaTime);
				myTransform.position += myTransform.forward *moveSpeed* Time.deltaTime;
			}
			else if (dist <= stop)
			{
				// Wraps after the last point, so the patrol loops. With 3 points the order is 0,
				// 1, 2, 0.
				if (index >= Points.Length-1)
				{
					index = 0;
				}else
				{
					index++;
				}
				
				currentPoint = Points[index];
				targetobj = currentPoint.transform;
			
			}
			else if(is_attack && !is_shooting)
			{
				wait();
			}
		}
		else
		{
			if(is_attack)
			{
				Debug.Log ("shooting Enemy");

				// is_shooting keeps a second WaitFire from starting on every frame.
				if(!is_shooting)
				{
					wait();
				}
			}
		}

	}

	public void wait()
	{
		StartCoroutine(WaitFire());
	}
	IEnumerator WaitFire()
	{
		is_shooting=true;

		// Only Start sets isrun to true, so once firing begins the enemy no longer patrols.
		isrun = false;
		// For any other name, is_shooting stays true and no further volley starts.
		if(gameObject.name=="SoldierNPC")
		{
			ObjWithAnims.animation.Play("Fire_standing");

			Canon.SetActive(true);

			myTransform.LookAt(player.transform.position);

			// A three-second gap between volleys. is_shooting is cleared afterwards so Update can
			// start the next one.
			yield return new WaitForSeconds(3);

			ObjWithAnims.animation.Play("Fire_standing");

			counter++;
			
			is_shooting=false;
		}
		
	}
	
	public void EnemyFiring()
	{
		Debug.Log ("enemy attack");

		// Firing starts on a later Update, depending on isrun and distance.
		is_attack = true;

	}








}
