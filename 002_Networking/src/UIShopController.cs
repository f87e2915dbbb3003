/*
 * Uses UIRiggingViewController's panel handling unchanged.
 */
using UnityEngine;

public class UIShopController : UIRiggingViewController
{
}
