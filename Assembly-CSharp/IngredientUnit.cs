/*
 * Lists four units, Spoon, Cup, Bowl and Piece, numbered from zero.
 */
using UnityEngine;

public enum IngredientUnit
{
	Spoon,
	Cup,
	Bowl,
	Piece
}
