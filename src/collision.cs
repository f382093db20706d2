/*
 * Hides the renderers of "Ignore"-tagged objects while they are inside this trigger and shows them
 * again when they leave, with iList tracking which objects it hid. Checking begins only 4 seconds
 * after Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class collision : MonoBehaviour {

   		public GameObject Camera1;
		public GameObject rayCAsttarget;
    	public GameObject temp;

		private bool startCollisionCheck;

		public List<GameObject> iList = new List<GameObject>();

    	// Use this for initialization
    	void Start () 
		{
            StartCoroutine(startChecker());
    	}
	
    	// Update is called once per frame
    	void Update () 
		{
    	} 

        private IEnumerator startChecker() {

            yield return new WaitForSeconds(4f);
            startCollisionCheck = true;
        }

		void OnTriggerEnter(Collider col) 
		{
            // Entries and exits before the delay are dropped, so an object already inside when
            // checking starts stays visible until it leaves and enters again.
            if (!startCollisionCheck) {

                return;
            }

			if (col.gameObject.tag == "Ignore" && !iList.Contains(col.gameObject))
			{
				col.gameObject.GetComponent<Renderer>().enabled = false;
				iList.Add(col.gameObject);
			}

		}

		void OnTriggerExit(Collider col) 
		{
            if (!startCollisionCheck)
            {

                return;
            }
            if (iList.Contains(col.gameObject))
			{	
				iList.Remove(col.gameObject);
				col.gameObject.GetComponent<Renderer>().enabled = true;
			}
		}


}
