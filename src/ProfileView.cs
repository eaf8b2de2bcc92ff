/*
 * One row in the profile list. It shows a profile's name and reports clicks on its select and
 * delete buttons through two callbacks that the owner assigns.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ProfileView : MonoBehaviour
{
    private Profile currentProfile;

    [SerializeField] private Text profileName;
    [SerializeField] private Button selectProfileButton;
    [SerializeField] private Button deleteProfileButton;

    public Action<Profile> OnProfileSelected;
    public Action<Profile> OnProfileDeleted;

    public void Initialise(Profile profile)
    {
        // A null profile leaves the row as it was, including its name and any earlier listeners.
        if (profile == null)
        {
            return;
        }
        currentProfile = profile;
        profileName.text = currentProfile.name;

        // Old listeners are removed first, so calling Initialise again does not make one click
        // fire twice.
        selectProfileButton.onClick.RemoveAllListeners();
        

        deleteProfileButton.onClick.RemoveAllListeners();
        deleteProfileButton.onClick.AddListener(DeleteProfileButtonClicked);
        selectProfileButton.onClick.AddListener(SelectProfileButtonClicked);
    }

    private void DeleteProfileButtonClicked()
    {
        // The null-conditional call means clicks do nothing until the owner has set the callback.
        OnProfileDeleted?.Invoke(currentProfile);
    }

    private void SelectProfileButtonClicked()
    {
        OnProfileSelected?.Invoke(currentProfile);
    }
}
