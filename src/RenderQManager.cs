/*
 * Assigns render queues to chosen materials on Start and offers an editor command that lists the
 * materials in use to help fill datas.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RenderQData
{
    public string name;
    public Material mat;
    public int queue;
}
public class RenderQManager : MonoBehaviour {
    public RenderQData[] datas;
    public List<Material> usedMaterials;
	// Use this for initialization
	void Start () {
        for (int i = 0; i < datas.Length; i++)
        {
            // The queue is set on the material asset itself, so every renderer sharing that
            // material is affected.
            datas[i].mat.renderQueue = datas[i].queue;
        }
	}

    [ContextMenu("List all used materials")]
    void ListAllUsedMaterials()
    {
        // Collects each distinct sharedMaterial of every active MeshRenderer, only the first
        // material slot per renderer.
        usedMaterials = new List<Material>();
        MeshRenderer[] meshes = FindObjectsOfType<MeshRenderer>();
        foreach (var item in meshes)
        {
            if (!usedMaterials.Contains(item.sharedMaterial))
            {
                usedMaterials.Add(item.sharedMaterial);
            }
        }
    }
}
