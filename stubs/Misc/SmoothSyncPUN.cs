// Stand-in for Smooth Sync for PUN (Smooth.SmoothSyncPUN, Smooth.StatePUN): a plain stand-in
// without interpolation. As an observed component of a PhotonView, the owner sends its transform's
// position and rotation; another client turns each one received into a StatePUN, asks
// validateStateMethod (received, latest validated) whether to accept it, and if so moves the
// transform there.
using UnityEngine;

namespace Smooth
{
    /// <summary>One received transform state.</summary>
    public class StatePUN
    {
        public Vector3 position;
        internal Quaternion rotation;
        /// <summary>When the owner sent it (PhotonNetwork time, seconds).</summary>
        public float ownerTimestamp;
        /// <summary>When it arrived here (PhotonNetwork time, seconds).</summary>
        public float receivedOnServerTimestamp;
    }

    public class SmoothSyncPUN : MonoBehaviour
    {
        public delegate bool validateStateDelegate(StatePUN receivedState, StatePUN latestValidatedState);

        /// <summary>Decides whether a received state is applied; null accepts every state.</summary>
        public validateStateDelegate validateStateMethod = AcceptAll;

        StatePUN latestValidated;

        static bool AcceptAll(StatePUN receivedState, StatePUN latestValidatedState) => true;

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.isWriting)
            {
                stream.SendNext(transform.position);
                stream.SendNext(transform.rotation);
                return;
            }

            object position = stream.ReceiveNext();
            object rotation = stream.ReceiveNext();
            if (!(position is Vector3) || !(rotation is Quaternion)) return;
            var received = new StatePUN
            {
                position = (Vector3)position,
                rotation = (Quaternion)rotation,
                ownerTimestamp = (float)info.timestamp,
                receivedOnServerTimestamp = (float)PhotonNetwork.time
            };
            if (latestValidated != null && validateStateMethod != null && !validateStateMethod(received, latestValidated))
                return;
            latestValidated = received;
            transform.position = received.position;
            transform.rotation = received.rotation;
        }
    }
}
