/*
 * Each frame, turns its object to face along the camera's horizontal forward direction from
 * BillboardHelp, but only while its quad renderer is visible to some camera.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    public Renderer quadRenderer;
    private Vector3 upVector = Vector3.up;

    private void Start()
    {
        if (quadRenderer == null)
        {
            quadRenderer = GetComponentInChildren<Renderer>();
        }
    }

    private void Update()
    {
        if (quadRenderer.isVisible)
        {
            transform.LookAt(transform.position + BillboardHelp.Instance.projectionCameraOnPlane, upVector);
        }
    }
}
