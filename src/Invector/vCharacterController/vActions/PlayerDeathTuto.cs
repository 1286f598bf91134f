/*
 * Tutorial variant of the fall-death check: it reads the controller's vertical velocity each frame
 * and, outside any "SafeZone" trigger, runs one of two death coroutines. Each one marks the player
 * dead, freezes the rigidbody, blocks input, hides the renderers and spawns an effect. After
 * WaitBeforeFade seconds it calls DeathFadeIn directly, with no health deduction and no failed
 * panel. The trigger callbacks keep IsInSafeZone current for Update.
 */
using Invector;
using UnityEngine;
using Invector.vCharacterController;
using System.Collections.Generic;
using System.Collections;

namespace Invector.vCharacterController.vActions
{
    [vClassHeader("Generic Animation", "Use this script to trigger a simple animation.")]
    public class PlayerDeathTuto : vMonoBehaviour
    {
        public vThirdPersonController _playerController;
        public GameManager _gameManager;
        private float _playerVerticalVelocity;

        private bool IsInSafeZone;

        public List<Renderer> _Renderers = new List<Renderer>();

        public float WaitBeforeFade;
        public GameObject DeathFxPrefab;
        public GameObject DeathFxPrefab2;

        public Rigidbody m_Rigidbody;

        #region Player KO

        // Update is called once per frame
        void Update()
        {
            _playerVerticalVelocity = _playerController.verticalVelocity;
            // Grounded limit here is -22, against -23 for the airborne branch, so a landing at
            // -22.5 triggers the grounded death.
            if (_playerVerticalVelocity < -22 && _playerController.isGrounded && IsInSafeZone == false)
            {
                StartCoroutine(PlayDeathAnimation());
                SoundManager.instance.PlayerDeathSFX();
            }
            if(_playerVerticalVelocity < -23 && _playerController.isGrounded == false && IsInSafeZone == false)
            {
                StartCoroutine(PlayDeathAnimationTwo());
                SoundManager.instance.PlayerDeathSFX();

            }
        }

        IEnumerator PlayDeathAnimation()
        {

            _gameManager.PlayerIsDead = true;

            m_Rigidbody.isKinematic = true;

            _gameManager.DisableInput();

            // At -10 the velocity sits above both thresholds, so the Update checks stop matching
            // unless the controller changes it again.
            _playerController.verticalVelocity = -10f;

            for(int i = 0; i < _Renderers.Count; i++)
            {
                _Renderers[i].enabled = false;
            }

            // Spawned at the origin, then parented and zeroed locally, so the effect appears at
            // and follows this object.
            var fx = Instantiate(DeathFxPrefab, Vector3.zero, Quaternion.identity);
            fx.transform.parent = this.transform;
            fx.transform.localPosition = Vector3.zero;

            yield return new WaitForSeconds(WaitBeforeFade);

            // Unconditional fade after the wait: in this variant every death leads straight to
            // DeathFadeIn.
            _gameManager.DeathFadeIn ();

        }

        /// <summary>
        /// Airborne counterpart of PlayDeathAnimation, differing only in spawning DeathFxPrefab2.
        /// </summary>
        IEnumerator PlayDeathAnimationTwo()
        {

            _gameManager.PlayerIsDead = true;

            m_Rigidbody.isKinematic = true;

            _gameManager.DisableInput();

            _playerController.verticalVelocity = -10f;

            for (int i = 0; i < _Renderers.Count; i++)
            {
                _Renderers[i].enabled = false;
            }

            var fx = Instantiate(DeathFxPrefab2, Vector3.zero, Quaternion.identity);
            fx.transform.parent = this.transform;
            fx.transform.localPosition = Vector3.zero;

            yield return new WaitForSeconds(WaitBeforeFade);

            _gameManager.DeathFadeIn();
        }

        /// <summary>
        /// Runs each physics step during overlap, so the flag stays true and the log repeats until
        /// OnTriggerExit clears it.
        /// </summary>
        private void OnTriggerStay(Collider otherobject)
            {
             if (otherobject.gameObject.tag == "SafeZone")
                {
                    Debug.Log("Collision Detected");
                    IsInSafeZone = true;
                }      
         }

        private void OnTriggerExit(Collider otherobject)
        {
            if (otherobject.gameObject.tag == "SafeZone")
            {
                IsInSafeZone = false;
            }
        }
        #endregion
    }
}
