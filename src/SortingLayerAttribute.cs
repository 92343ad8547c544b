/*
 * Empty marker attribute placed on the layerName field of SortingLayer.
 */
using UnityEngine;

internal class SortingLayerAttribute : PropertyAttribute {
}
