/*
 * Turns this object toward the nearest object carrying one of the tags in TargetTag and fires its
 * WeaponController when it is roughly facing that object. On frames with no target it searches the
 * tags for the closest object. Once it has a target it keeps turning toward it and drops it three
 * seconds after picking it, which forces a new search.
 */
using UnityEngine;

[RequireComponent (typeof(WeaponController))]
public class AILook : MonoBehaviour {

	public string[] TargetTag = new string[]{"Enemy"};
	
	private int indexWeapon;
	
	private GameObject target;
	private WeaponController weapon;

	private float timeAIattack;

	// Use this for initialization
	void Start () {
		weapon = GetComponent<WeaponController>();
	}
	
	// Update is called once per frame
	void Update () {
		if(target){
		
			Quaternion rot = Quaternion.LookRotation (target.transform.position - transform.position);
			transform.rotation = Quaternion.Lerp (transform.rotation, rot, Time.deltaTime*3f);
			
			Vector3 targetDir = (target.transform.position - transform.position).normalized;
			
			
			// The dot product of two unit vectors is the cosine of the angle between them, so 0.9
			// means within about 26 degrees of straight ahead.
			float forward = Vector3.Dot(targetDir, transform.forward);
			
			if(forward > 0.9f && weapon){
				
				weapon.LaunchWeapon(indexWeapon);

			}
			
			
			if(Time.time > timeAIattack + 3f){ target = null; }
			
			}else{
			
			for(int i=0;i < TargetTag.Length;i++){
				if(GameObject.FindGameObjectsWithTag(TargetTag[i]).Length > 0){
					
					GameObject[] ts = GameObject.FindGameObjectsWithTag(TargetTag[i]);
					float bestDistance = int.MaxValue;
					
					for (int j = 0; j < ts.Length; j++) {
						float dist = Vector3.Distance (ts [j].transform.position, transform.position);
						
						if (bestDistance > dist) {
							bestDistance = dist;
							target = ts [j];
							
							if(weapon){ indexWeapon = Random.Range(0, weapon.WeaponLists.Length); }
							timeAIattack = Time.time;
						}
					}
					
				}
			}
			
		}
	}
}
