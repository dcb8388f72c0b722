/*
 * Fills a dropdown with the skybox material names and sets the scene skybox to the chosen one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkyboxChanger : MonoBehaviour
{
    public Material[] Skyboxes;

    private Dropdown _dropdown;

    public void Awake()
    {
        _dropdown = GetComponent<Dropdown>();

        Material[] skyMats = Skyboxes;
        List<string> dropOptions = new List<string>();
        for (int i = 0; i < skyMats.Length; ++i)
        {
            dropOptions.Add(skyMats[i].name);
        }
        // Options are appended in array order, so the dropdown value indexes Skyboxes only if the
        // dropdown starts empty.
        _dropdown.AddOptions(dropOptions);
    }

    public void ChangeSkybox()
    {
        RenderSettings.skybox = Skyboxes[_dropdown.value];
    }
}
