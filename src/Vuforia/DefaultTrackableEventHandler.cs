/*
 * Vuforia trackable handler. It treats DETECTED, TRACKED and EXTENDED_TRACKED as found and every
 * other status as lost, and toggles all child renderers and colliders, including inactive ones.
 * With no seryngeModel, found resets SeryngeAR2's counters, flags, rotations and depth floor and
 * reactivates the syringe, while lost hides the syringe and its buttons. With seryngeModel set,
 * the model is shown or hidden only after game over.
 */
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class DefaultTrackableEventHandler : MonoBehaviour,
                                                ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES

        private TrackableBehaviour mTrackableBehaviour;		
		public GameObject[] tutorialTxt;
		public UnityEngine.UI.Text[] tutorialTxtStr;

		public SeryngeAR2 seryngeObj;

		public bool canShowModel = true;
		public GameObject pacienteVirtual;
		public GameObject seryngeModel;
		public GameObject seryngeModel2;

		public GameObject[] trackableObjs;

        #endregion // PRIVATE_MEMBER_VARIABLES

        #region UNTIY_MONOBEHAVIOUR_METHODS

        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }			
        }

        #endregion // UNTIY_MONOBEHAVIOUR_METHODS
		


        #region PUBLIC_METHODS

        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
                TrackableBehaviour.Status previousStatus,
                TrackableBehaviour.Status newStatus)
        {
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                OnTrackingFound();
            }
            else
            {
                OnTrackingLost();
            }
        }

		#endregion // PUBLIC_METHODS


		void OnTrackingFound()
		{
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
			
			// Enable rendering:
			foreach (Renderer component in rendererComponents)
				component.enabled = true;				
			// Enable colliders:
			foreach (Collider component in colliderComponents)
				component.enabled = true;

			
			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
			
			if( seryngeModel == null){		
				if (seryngeObj && !seryngeObj.gameOver) {
					// Tutorial texts are visible only in the "VIEW" procedure.
					if(seryngeObj.currentProcedure == "VIEW"){
						for(int i = 0; i <= tutorialTxt.Length-1; i++){
							tutorialTxt[i].SetActive (true);			
						}		
					}
					else{
						for(int i = 0; i <= tutorialTxt.Length-1; i++){
							tutorialTxt[i].SetActive (false);			
						}
					}

					// Aligns the second syringe model with this target's orientation.
					seryngeModel2.transform.eulerAngles = this.transform.eulerAngles;
					seryngeObj.currentRotation = Vector3.zero;
					seryngeObj.lastRotation = Vector3.zero;
					seryngeObj.syringeObj.SetActive(true);				

					seryngeObj.collider.enabled = true;
					seryngeObj.canTrack = true;
					seryngeObj.needleIsColliding = false;
					// Contacts from before the loss are dropped here, which is why the exit
					// handlers never let the counters go below zero.
					seryngeObj.nCollisions = 0;
					seryngeObj.nCollisionsNeedle = 0;
					seryngeObj.nInternCollisions = 0;
					seryngeObj.seryngeheadIsTouching = false;
					seryngeObj.seryngeheadIsTouchingBone = false;
					
					seryngeObj.seryngeIsCollidingSoftTissue = false;
					seryngeObj.seryngeNeedleIsCollidingSoftTissue = false;

					// Same default floor the exit handlers restore.
					seryngeObj.minYAgulha = -10;
					
					seryngeObj.diffRotation = new Vector3(0f, 0f, 0f);
				}				
		}
			else{
			// Without game over this branch leaves the model unchanged.
			if(seryngeObj.gameOver){
				seryngeModel.SetActive(true);
			}
		}

			// Optional; the message is sent only when a patient object is assigned.
			if (pacienteVirtual) {
				pacienteVirtual.SendMessage("UpdateTransparency");
			}
			
		}


		void OnTrackingLost()
		{
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
			
			// Disable rendering:
			foreach (Renderer component in rendererComponents)
				component.enabled = false;
			
			// Disable colliders:
			foreach (Collider component in colliderComponents)
				component.enabled = false;
			
			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
			
			
			if( seryngeModel == null){	
				if (seryngeObj) {
					if(!seryngeObj.gameOver){
						if(seryngeObj.currentProcedure == "VIEW"){
							for(int i = 0; i <= tutorialTxt.Length-1; i++){
								tutorialTxt[i].SetActive (false);
							}
						}
						if(seryngeObj.syringeObj != null)
							seryngeObj.syringeObj.SetActive(false);
						
						seryngeObj.currentRotation = Vector3.zero;
						seryngeObj.lastRotation = Vector3.zero;
					}
					
					// Buttons are hidden even after game over.
					seryngeObj.ShowSeryngeButtons(false);			
				}
			}
			else{
				if(seryngeObj.gameOver){
				seryngeModel.SetActive(false);

				}
			}
		}

		void Update () {
		}
    }
}
