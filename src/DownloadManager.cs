/*
 * An empty component with no fields or behaviour; attaching it does nothing.
 */
using UnityEngine;

public class DownloadManager : MonoBehaviour {
}
