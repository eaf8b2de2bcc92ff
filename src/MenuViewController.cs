/*
 * Runs the profile selection menu. On Awake it wires the new-profile button, builds one
 * ProfileView per profile loaded from disk and shows itself. Deleting a profile removes its file
 * and rebuilds the list. The new-profile button hands control to NewProfileViewController.
 * Selecting a profile stores it on the PersistentData object and loads the World scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuViewController : BaseViewController
{
    [SerializeField] private Button newProfileButton;

    [SerializeField] private ProfileView profileView;
    [SerializeField] private RectTransform profileViewPanel;
    [SerializeField] private NewProfileViewController newProfileViewController;

    /// <summary>
    /// Replaced by a fresh load on every Initialise, so any value set in the inspector is
    /// overwritten.
    /// </summary>
    [SerializeField] private List<Profile> profiles = new List<Profile>();

    private List<ProfileView> profileViews = new List<ProfileView>();

    private void Awake()
    {
        newProfileButton.onClick.AddListener(OnNewProfileClicked);
        Initialise();
        Show();
    }

    public void Initialise()
    {
        // Clear runs first so that a rebuild does not leave the previous rows on screen.
        Clear();
        profiles = ProfileLoader.LoadProfiles();

        foreach (var profile in profiles)
        {
            // Each row is a copy of the prefab placed under the panel, and its callbacks point
            // back to this controller.
            ProfileView view = Instantiate(profileView, profileViewPanel);
            view.Initialise(profile);
            view.OnProfileSelected = OnProfileSelected;
            view.OnProfileDeleted = OnProfileDeleted;
            profileViews.Add(view);
        }
    }

    private void OnProfileDeleted(Profile profile)
    {
        ProfileLoader.DeleteProfile(profile);
        // Initialise reloads the list from disk right after this, so this removal only holds until
        // then.
        profiles.Remove(profile);
        Initialise();
    }

    public void Clear()
    {
        foreach (var view in profileViews)
        {
            Destroy(view.gameObject);
        }

        profileViews.Clear();
    }

    private void OnNewProfileClicked()
    {
        // hide this
        Hide();
        // show other options

        newProfileViewController.Show();
    }

    private void OnProfileSelected(Profile profile)
    {
        // PersistentData is kept across scene loads, so the chosen profile is still available
        // after World loads.
        FindObjectOfType<PersistentData>().CurrentProfile = profile;
        SceneManager.LoadScene("World");
    }
}
