/*
 * Empty menu type, found by type and hidden during the no-ads offer.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class PersistentScreen : SimpleMenu<PersistentScreen>
{
}
