/*
 * Size classes compared by their order, Small lowest, and a component holding one.
 */
using UnityEngine;

public enum SizeCategory
{
    Small = 0,
    Medium,
    Large,
}

public class SizeCategoryComponent : MonoBehaviour
{
    public SizeCategory currentSizeCategory;
}
