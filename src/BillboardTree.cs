/*
 * Switches a tree between its full renderer and a flat quad, based on squared distance to the
 * camera. It picks which of several textures the quad shows from the angle between the tree's
 * forward and the camera's forward. Each tree registers with BillboardHelp in Start and is driven
 * by that helper's timed SlowUpdate, not every frame.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class BillboardTree : MonoBehaviour
{
    private Camera _cam;
    private Transform _cameraTrf;
    public Renderer treeRenderer;

    public string quadName = "Quad";
    public GameObject quad;
    public Transform quadTrf;
    public Renderer quadRenderer;
    public Material quadMaterial;
    public Texture2D[] textures;

    /// <summary>
    /// Squared distances avoid square roots; 100 corresponds to 10 units. Start overwrites the far
    /// limit with the camera's far clip plane squared.
    /// </summary>
    public float minBbSqrDistance = 100;
    public float maxBbSqrDistance = 10000;
    public float currentBbSqrDistance;
    public float part;
    public int txCount;
    public int txNumber;
    public int txCurrent;

    public Camera cam
    {
        get
        {
            if (_cam == null)
            {
                _cam = BillboardHelp.Instance.m_Camera;
            }
            return _cam;
        }
    }

    public Transform cameraTrf
    {
        get
        {
            if (_cameraTrf == null)
            {
                _cameraTrf = BillboardHelp.Instance.cameraTrf;
            }
            return _cameraTrf;
        }
    }

    private void Start()
    {
        // Example: a far clip plane of 1000 gives a far limit of 1,000,000.
        maxBbSqrDistance = Mathf.Pow(cam.farClipPlane, 2);
        BillboardHelp.Instance.allTrees.Add(this);
    }

    private void _Start_()
    {
    }

    public void SlowUpdate()
    {
        currentBbSqrDistance = (transform.position - cameraTrf.position).sqrMagnitude;
        // Beyond the far clip distance, both the full renderer and the quad are hidden.
        if (currentBbSqrDistance > maxBbSqrDistance)
        {
            treeRenderer.enabled = false;
            quad.SetActive(false);
            return;
        }

        // camera is at distance
        if (currentBbSqrDistance > minBbSqrDistance)
        {
            TurnBbOn(true);
        }
        else if (currentBbSqrDistance <= minBbSqrDistance)
        {
            TurnBbOn(false);
        }
        if (quad.activeInHierarchy)
        {
            // The y angle of the rotation between the two forwards becomes a fraction of a full
            // turn. Example: 90 degrees gives part 0.25; with txCount 8, 8*0.25+0.5 = 2.5, which
            // gives index 2. The +0.5 rounds to the nearest index, and the modulo wraps 359
            // degrees: 8.48 % 8 gives index 0.
            part = (Quaternion.FromToRotation(transform.forward, cameraTrf.forward).eulerAngles.y)/360;
            txNumber = (int) ((txCount*part + 0.5f)%txCount);
            // The material is touched only when the chosen index changes.
            if (txCurrent != txNumber)
            {
                txCurrent = txNumber;
                quadMaterial.SetTexture(0, textures[txCurrent]);
            }
        }
    }

    private void TurnBbOn(bool on)
    {
        treeRenderer.enabled = !on;
        quad.SetActive(on);
    }
}
