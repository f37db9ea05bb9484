/*
 * Chases Player directly. Farther than 5 units, but within range2 and not closer than stop, it
 * turns toward and runs at the player. Otherwise, under 100 units, it plays the firing animation
 * in place. At 5 units or closer it does nothing.
 */
using UnityEngine;


public class wayPoints3 : MonoBehaviour {
public float moveSpeed = 3f;
public int rotationSpeed = 120;
public float range = 100;
public float range2 = 100;
private float next;
public Transform Player;
Transform targetobj;
public float stop = 0;
public Transform myTransform;
public GameObject[] Points;
public GameObject currentPoint;
public GameObject PlayerDirection;
public static bool normal;
public GameObject canon;
public GameObject objWithAnim;

int index;

/// <summary>
/// Static, so it is shared by every instance and reset by each Start.
/// </summary>
public static bool attack =false;
void Start () {
canon.SetActive(false);
myTransform = transform;
		
	
index = 0;
	currentPoint = Points[index];
	targetobj = currentPoint.transform;
	normal = true;
	attack = false;
		
	}
	
void Update () {

	float distToPlayer = Vector3.Distance(myTransform.position, Player.position);





		if(distToPlayer >5){
			Debug.Log("iam there");

			// With the default range2 of 100, the firing branch below is reached only at exactly
			// 100 units or closer than stop.
			if(distToPlayer <= range2 && distToPlayer >= stop){
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(Player.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(Player.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
		objWithAnim.animation.Play("Run");
			}else if(distToPlayer < 100){
			Debug.Log("iam not here");
				objWithAnim.animation.Play("Fire_standing");
			}
		
	}
}



}
