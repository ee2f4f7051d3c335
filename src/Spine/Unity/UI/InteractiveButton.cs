/*
 * Declares a MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;

namespace Spine.Unity.UI
{
	public class InteractiveButton : MonoBehaviour
	{
	}
}
