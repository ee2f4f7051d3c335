/*
 * Asset-menu deal type that keeps DealBase's default behavior unchanged.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Deals/CharacterBundleDeal")]
public class CharacterBundleDeal : DealBase
{
}
