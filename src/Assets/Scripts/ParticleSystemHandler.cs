/*
 * Shows the child effect "SizeGrowthEffect" for two seconds each time DisplayParticleEffect is
 * called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleSystemHandler : MonoBehaviour
{
    private GameObject particle;

    // Start is called before the first frame update
    void Start()
    {
        Transform particleTransform = transform.Find("SizeGrowthEffect");
        particle = particleTransform.gameObject;
    }

    public void DisplayParticleEffect()
    {
        // Each call starts its own timer, so calling again within two seconds lets the earlier
        // timer hide the effect first.
        StartCoroutine(DisableParticleEffect());
    }

    private IEnumerator DisableParticleEffect()
    {
        particle.SetActive(true);

        yield return new WaitForSeconds(2f);
        particle.SetActive(false);
        yield return null;
    }
}
