/*
 * Moves an enemy through Points in order while the static normal flag is true, turning toward the
 * current point and advancing only when it is within range. MoveTowardsPlayer, sent by
 * gamecmanager.ChkTarget and by trigger entry, clears normal. The enemy then stops patrolling and,
 * while within 15 units of the player, faces and fires every frame, applying takeDamage through
 * gamecmanager. Because normal and Attack are static, one call switches every instance at once,
 * and each Start sets them back.
 */
using UnityEngine;


public class wayPoints1 : MonoBehaviour {
public float moveSpeed = 3f;
public int rotationSpeed = 120;
public float range = 100;
public float range2 = 100;
private float next;
public Transform Player;
public gamecmanager gamecmanager;
/// <summary>
/// Applied every frame while firing, so damage depends on frame rate, e.g. 0.05 at 60 fps is 3 HP
/// per second.
/// </summary>
public float takeDamage = 0.05f;
	public Transform enemy;
	Transform targetobj;
	public float stop = 0;
	public Transform myTransform;
	public GameObject[] Points;
	public GameObject currentPoint;
	public GameObject PlayerDirection;
public static bool Attack ;
public GameObject canon;
public GameObject objWithAnim;
int index;


void Start () {
		// Needs an active object named "Stats" carrying gamecmanager.
		gamecmanager = GameObject.Find("Stats").GetComponent<gamecmanager>();
canon.SetActive(false);
myTransform = transform;
		
	
index = 0;
	currentPoint = Points[index];
	targetobj = currentPoint.transform;
	normal = true;
	Attack = false;
		
	}
public static bool normal =false;

void Update () {

	float distToPlayer = Vector3.Distance(myTransform.position, GameObject.Find("!!!FPS Player").transform.position);
		
		
		if(normal){

			objWithAnim.animation.Play("Combat_mode");
		
		
			float dist = Vector3.Distance (myTransform.position, targetobj.position);


			// Between range and range2 the enemy only turns; inside range and farther than stop it
			// turns and moves; at stop or closer it moves on to the next point.
			if (dist <= range2 && dist >= range) {
			
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);


			} else if (dist <= range && dist > stop) {
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;

			} else if (dist <= stop) {

				index = index + 1;
								// After the last point, Start() runs again, which resets to
								// Points[0] and also turns normal back on.
								if (index > Points.Length - 1) {
				
										Start ();
				
								} else {
										
											currentPoint = Points [index];
												
				
								}

					

				targetobj = currentPoint.transform;
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position)
		                                                        , rotationSpeed * Time.deltaTime);

			}

}else if(distToPlayer < 15){

			canon.SetActive(true);
			myTransform.LookAt(Player.transform.position);

			objWithAnim.animation.Play("Fire_standing");
						
			// Sets the static gate so this frame's hit is applied; DecreasePlayerHp clears it
			// again.
			gamecmanager.Damaged =true;
			gamecmanager.DecreasePlayerHp(takeDamage);
			gamecmanager.BloodEfctWait();
	
}

}
	
	
	public void MoveTowardsPlayer(){
		normal = false;

		Attack = true;
		
	}

	public void DontMoveTowardsPlayer(){
		
		normal = true;
	
		Attack = false;

	}



void  OnTriggerEnter  (Collider other )
{
		// Entering a collider tagged "box" sends MoveTowardsPlayer to the first "Flesh"-tagged
		// object found, which switches every instance of this script to attack mode.
		if (other.gameObject.tag == "box" ) 
		{
		
		
		GameObject.FindWithTag("Flesh").SendMessage("MoveTowardsPlayer");
		
	}
}

void  OnTriggerExit  (Collider other )
{
		if (other.gameObject.tag == "box" ) 
		{

		Debug.Log("trigger exit");
		objWithAnim.animation.Play("Combat_mode");
	}
}

}
