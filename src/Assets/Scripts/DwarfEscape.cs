/*
 * When the dwarf's child trigger touches an EscapePoint, this removes one from the GameManager's
 * count for the dwarf's size, notifies the manager and destroys the parent dwarf.
 */
using UnityEngine;

public class DwarfEscape : MonoBehaviour
{

    GameManager m_gameManager;
    SizeCategoryComponent m_sizeCategoryComponent;

    // Start is called before the first frame update
    void Start()
    {
        m_gameManager = FindObjectOfType<GameManager>();
        m_sizeCategoryComponent = GetComponentInParent<SizeCategoryComponent>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "EscapePoint")
        {
            // Counts never drop below zero, and a size other than Small or Medium changes no
            // count, but the manager is still notified.
            if(m_sizeCategoryComponent.currentSizeCategory == SizeCategory.Small && m_gameManager.m_smallDwarfCount > 0)
            {
                m_gameManager.m_smallDwarfCount--;
            }
            else if(m_sizeCategoryComponent.currentSizeCategory == SizeCategory.Medium && m_gameManager.m_bigDwarfCount > 0)
            {
                m_gameManager.m_bigDwarfCount--;
            }

            m_gameManager.HandleDwarfEscape();
            Destroy(transform.parent.gameObject);
        }
    }
}
