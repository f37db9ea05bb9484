using UnityEngine;


public class LadderWay : MonoBehaviour {
	
	float next;
	
	public float moveSpeed = 3;     // move speed
	public int rotationSpeed = 120;
	
	public float range=100;
	public float range2=100;
	
	private Transform targetobj; 		 // this transforms variable is going to store the target
	public float stop;           // stop moving to target point when we are this close to the point
	
	
	public Transform myTransform; 	     // current transform data of this enemy
	
	public GameObject[] Points;		// array of points
	public GameObject currentPoint;	// current points
	private int index = 0;			// Index of the points
	
	
	// Use this for initialization
	void Start()
	{
		myTransform = transform; 					// assign this game object position
		index = 0;						// initialize the index
		currentPoint = Points[index];	// current points
		targetobj = currentPoint.transform; 				// asigned this points as target means actual position
		
		
		
	}
	// Update is called once per frame
	void Update ()
	{
		
		float dist=Vector3.Distance(myTransform.position, targetobj.position); // get distance between this object and target
		
		// Inside this band the climber only turns toward the point, without moving.
		if(dist <= range2 && dist >= range)
		{
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed*Time.deltaTime);
		}else if (dist <= range && dist > stop)
		{
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed*Time.deltaTime);
			
			myTransform.position += myTransform.forward *moveSpeed* Time.deltaTime;
		}else if (dist <= stop)
		{
			// After the last point, index passes the end. Start() then resets index to 0 and
			// currentPoint to the first point, so the path loops.
			index++;
			if(index > (Points.Length-1))
			{
				// Start also resets myTransform and targetobj. targetobj is set again just below
				// from currentPoint.
				Start();
				
			}else
			{
				currentPoint = Points[index];
			}
		
			targetobj = currentPoint.transform;
			// Begins turning toward the new point on the same frame it is chosen.
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed*Time.deltaTime);
		}
	}
	

}
