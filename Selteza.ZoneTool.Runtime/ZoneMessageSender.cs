/*
 * Forwards this object's trigger enter, stay and exit events to Receiver, calling SendMessage with
 * the configured method name and the other collider as argument.
 */
using UnityEngine;

namespace Selteza.ZoneTool.Runtime
{
    public class ZoneMessageSender : MonoBehaviour
    {
        public GameObject Receiver;

        public string OnEnter;

        public string OnStay;

        public string OnExit;

        private void OnTriggerEnter(Collider other)
        {
            // Skips if the receiver is missing or destroyed, or no name is set;
            // DontRequireReceiver keeps Unity from logging an error when no method matches.
            if (Receiver && !string.IsNullOrEmpty(OnEnter))
            {
                Receiver.SendMessage(OnEnter, other, SendMessageOptions.DontRequireReceiver);
            }
        }
        private void OnTriggerStay(Collider other)
        {
            if (Receiver && !string.IsNullOrEmpty(OnStay))
            {
                Receiver.SendMessage(OnStay, other, SendMessageOptions.DontRequireReceiver);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (Receiver && !string.IsNullOrEmpty(OnExit))
            {
                Receiver.SendMessage(OnExit, other, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
