/*
 * Serializable pairing of a product id with its icon sprite, so lists of products can be edited in
 * the inspector.
 */
using UnityEngine;

[System.Serializable]
public class ProductDisplay {
	public int ProductId;
		public Sprite Icon;
}
