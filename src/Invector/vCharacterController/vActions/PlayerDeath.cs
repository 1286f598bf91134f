/*
 * Detects a fatal landing or fall from the player's vertical velocity and runs a death sequence
 * unless the player is inside a "SafeZone" trigger. Update reads the controller each frame and
 * starts one of two coroutines. The two share the same steps but spawn different effect prefabs.
 * Each marks the player dead, freezes the rigidbody, blocks input, hides the renderers and spawns
 * an effect. After WaitBeforeFade seconds it takes health from GameManager and shows either the
 * failed panel or a fade-in. The trigger callbacks keep IsInSafeZone current, and Update checks
 * it.
 */
using Invector;
using UnityEngine;
using Invector.vCharacterController;
using System.Collections.Generic;
using System.Collections;

namespace Invector.vCharacterController.vActions
{
    [vClassHeader("Generic Animation", "Use this script to trigger a simple animation.")]
    public class PlayerDeath : vMonoBehaviour
    {
        public vThirdPersonController _playerController;
        public GameManager _gameManager;
        private float _playerVerticalVelocity;

        /// <summary>
        /// Set by OnTriggerStay and cleared by OnTriggerExit; while true, neither death branch in
        /// Update can fire.
        /// </summary>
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
            // Grounded case: fires when the player touches ground while still moving down faster
            // than 18 units per second, for example -20 while grounded.
            if (_playerVerticalVelocity < -18 && _playerController.isGrounded && IsInSafeZone == false)
            {
                StartCoroutine(PlayDeathAnimation());

                SoundManager.instance.PlayerDeathSFX();
        }
            // Airborne case, with a stricter limit: -20 in the air matches neither branch, but -25
            // in the air matches this one. isGrounded makes the two branches exclusive within a
            // frame.
            if(_playerVerticalVelocity < -23 && _playerController.isGrounded == false && IsInSafeZone == false)
            {
                StartCoroutine(PlayDeathAnimationTwo());

                SoundManager.instance.PlayerDeathSFX();

            }
        }

        IEnumerator PlayDeathAnimation()
        {

            // These first steps run at once, in the same frame the coroutine starts, before the
            // first yield.
            _gameManager.PlayerIsDead = true;

            m_Rigidbody.isKinematic = true;

            _gameManager.DisableInput();

            // Raising the velocity to -10 lifts it above both Update thresholds, so the checks
            // stop matching unless the controller changes the value again.
            _playerController.verticalVelocity = -10f;

            for(int i = 0; i < _Renderers.Count; i++)
            {
                _Renderers[i].enabled = false;
            }

            // Spawning at the origin, then parenting and zeroing localPosition, puts the effect at
            // this object's position, and it then moves with it.
            var fx = Instantiate(DeathFxPrefab, Vector3.zero, Quaternion.identity);
            fx.transform.parent = this.transform;
            fx.transform.localPosition = Vector3.zero;

            yield return new WaitForSeconds(WaitBeforeFade);

            _gameManager.RemoveHealth();

            // Reads the counter after RemoveHealth. Below 1 shows the failed panel with no fade;
            // otherwise the panel is hidden and the fade-in runs.
            if(_gameManager.HealthCounter < 1)
            {
                _gameManager._FailedPanel.SetActive(true);
            }
            else {

            _gameManager._FailedPanel.SetActive(false);

            _gameManager.DeathFadeIn ();
            }
        }

        /// <summary>
        /// Same sequence as PlayDeathAnimation, but used for the airborne case and spawning
        /// DeathFxPrefab2.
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

            _gameManager.RemoveHealth();

            if (_gameManager.HealthCounter < 1)
            {
                _gameManager._FailedPanel.SetActive(true);
            }
            else
            {

                _gameManager._FailedPanel.SetActive(false);

                _gameManager.DeathFadeIn();
            }
        }

        /// <summary>
        /// Called on every physics step while overlapping a trigger, so the flag is reasserted and
        /// the message logged repeatedly.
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
