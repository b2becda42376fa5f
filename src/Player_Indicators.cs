/*
 * Shows a pointer around this object for each Rigidbody collider with IndicatorTag inside its
 * sphere trigger. Entering creates a child indicator from the template, keyed by collider.
 * FixedUpdate re-aims and recolors each indicator every physics step. Exit destroys it, and
 * DestroyAllIndicators clears them all. Distance dims colour and glow against maxDist.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player_Indicators : MonoBehaviour {

    public GameObject indicator_template;
    [SerializeField]
    string IndicatorTag;
    [SerializeField]
    Color IndicatorColor;
    [SerializeField]
    float offset = 1.2f;
    /// <summary>
    /// Holds at most one indicator per collider, because entering checks for an existing entry
    /// first.
    /// </summary>
    public Dictionary<Collider, GameObject> targeting_indicators;
    float maxDist;
    void Start () {
        // Range used to scale distance, taken from the x of the sphere's world scale rather than
        // its radius.
        maxDist = GetComponent<SphereCollider>().transform.lossyScale.x;
        targeting_indicators = new Dictionary<Collider, GameObject>();
	}
	
	void FixedUpdate () {
        if (targeting_indicators.Count == 0)    // no indicators
        {
            return;
        }
        // Loops over a copy, so entries can be removed inside the loop without breaking the
        // enumeration of the dictionary.
        foreach(KeyValuePair<Collider,GameObject> kvp in new List<KeyValuePair<Collider,GameObject>>(targeting_indicators))
        {
            // A collider destroyed inside the trigger sends no exit, so its indicator goes here.
            if (!kvp.Key)
            {
                Destroy(kvp.Value);
                targeting_indicators.Remove(kvp.Key);
                continue;
            }
            Update_Indicators( kvp.Key, kvp.Value);
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.attachedRigidbody && other.gameObject.tag == IndicatorTag)
        {
            GameObject indicator;
            // A repeat enter for a tracked collider reuses its indicator instead of making a
            // second.
            if (!targeting_indicators.TryGetValue(other, out indicator))
            {
                GameObject new_indicator = Instantiate(indicator_template, gameObject.transform.position, Quaternion.identity);
                new_indicator.transform.SetParent(gameObject.transform);
                targeting_indicators.Add(other, new_indicator);
            }
            Update_Indicators(other, targeting_indicators[other]);
            targeting_indicators[other].GetComponent<MeshRenderer>().enabled = true;
        }
    }
    void OnTriggerStay(Collider other)
    {
    }
    void OnTriggerExit(Collider other)
    {
        if (other.attachedRigidbody && other.gameObject.tag == IndicatorTag)
        {
            GameObject indicator;
            // Colliders entered without a match are not in the map, so the lookup keeps exit from
            // failing on them.
            if (targeting_indicators.TryGetValue(other, out indicator))
            {
                Destroy(targeting_indicators[other]);
                targeting_indicators.Remove(other);
            }
        }
    }

    public void DestroyAllIndicators()
    {
        foreach (KeyValuePair<Collider, GameObject> kvp in targeting_indicators)
        {
            Destroy(targeting_indicators[kvp.Key]);
        }
        // Clearing after the loop keeps the dictionary unchanged while it is being enumerated.
        targeting_indicators.Clear();
    }

    void Update_Indicators(Collider col, GameObject indic)
    {
        Vector3 direction = col.transform.position - transform.position;  // Calculate a vector from this object to the "other" object.
        direction = direction.normalized;
        indic.transform.forward = direction;
        // The indicator sits offset units (1.2 by default) from this object toward the target.
        indic.transform.position = transform.position + offset*direction;
        Color c = IndicatorColor;
        // Distance is measured from a point one unit toward the target; with maxDist 10 and target
        // 6 away, that is 5, giving alpha 0.5.
        c.a = 1-(col.transform.position - (transform.position + direction)).magnitude / maxDist;
        float myHue, mySat, myBright;
        Color.RGBToHSV(c, out myHue, out mySat, out myBright);
        // Same distance ratio for brightness: the example gives 0.9 - 0.5 = 0.4, and targets
        // farther than maxDist go below zero.
        myBright = .9f-(col.transform.position - (transform.position + direction)).magnitude / maxDist;
        indic.GetComponent<MeshRenderer>().material.color = c;
        indic.GetComponent<MeshRenderer>().material.EnableKeyword("_EMISSION");
        // The emission keyword must be enabled for the emission colour set here to show.
        indic.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", Color.HSVToRGB(myHue, mySat, myBright));
    }

}
