/*
 * Keeps one scene-wide helper that caches the main camera and, every frame, stores the camera's
 * forward direction flattened onto the horizontal plane. On a repeating timer it runs SlowUpdate
 * on every registered BillboardTree. Trees add themselves to allTrees in their Start, and
 * CameraFacingBillboard reads projectionCameraOnPlane to turn its quads. Instance reuses a
 * component already in the scene, or else creates a new GameObject that carries one.
 */
using System.Collections.Generic;
using UnityEngine;

public class BillboardHelp : MonoBehaviour
{
    static private BillboardHelp _instance;
    private Camera _camera;
    private Transform _cameraTrf;
    public Vector3 projectionCameraOnPlane;
    public List<BillboardTree> allTrees;
    public float slowRepeatRate = 0.5f; // Represents the time between calls in seconds.

    static public BillboardHelp Instance
    {
        get
        {
            if (_instance == null)
            {
                // The lookup runs only while the cached field is null, so the scene is searched at
                // most until an instance is found or made.
                _instance = FindObjectOfType(typeof (BillboardHelp)) as BillboardHelp;
                if (_instance == null)
                {
                    GameObject container = new GameObject("BillboardHelp");
                    _instance = container.AddComponent(typeof (BillboardHelp)) as BillboardHelp;
                }
            }

            return _instance;
        }
    }

    public Camera m_Camera
    {
        get
        {
            if (_camera == null)
            {
                _camera = Camera.main;
            }
            return _camera;
        }
    }

    public Transform cameraTrf
    {
        get
        {
            if (_cameraTrf == null)
            {
                _cameraTrf = m_Camera.transform;
            }
            return _cameraTrf;
        }
    }

    private void Awake()
    {
        // When Instance creates the component with AddComponent, Awake runs inside that call, so
        // the list exists before any tree's Start adds to it.
        allTrees = new List<BillboardTree>();
    }

    private void Start()
    {
        InvokeRepeating("SlowUpdate", slowRepeatRate, slowRepeatRate);
    }

    private void Update()
    {
        // Rotating Vector3.forward by the camera rotation gives the camera's forward; projecting
        // it onto the up plane drops its vertical part, so billboards turn only about the vertical
        // axis.
        projectionCameraOnPlane = Vector3.ProjectOnPlane(m_Camera.transform.rotation*Vector3.forward, Vector3.up);
    }

    private void SlowUpdate()
    {
        // While the game is paused (timeScale 0), trees are not updated.
        if (Time.timeScale > 0)
        {
            // Destroyed trees compare equal to null in Unity, so they are dropped before the loop
            // calls into them.
            allTrees.RemoveAll(tree => tree == null);
            foreach (var tree in allTrees)
            {
                tree.SlowUpdate();
            }
        }
    }
}
