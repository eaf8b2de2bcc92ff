/*
 * Creates a profile from the name field when the create button is pressed. It then writes every
 * profile back to disk, hides this panel and returns to the rebuilt menu.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewProfileViewController : BaseViewController
{
    [SerializeField] private Button createProfileButton;
    [SerializeField] private InputField nameInputField;
    [SerializeField] private MenuViewController menuViewController;

    private void Awake()
    {
        createProfileButton.onClick.AddListener(CreateProfileButtonClicked);
    }

    private void CreateProfileButtonClicked()
    {
        List<Profile> profiles = ProfileLoader.LoadProfiles();
        // The id is one more than the largest loaded id, with null entries counted as 0. With ids
        // 1 and 4 on disk the new profile gets 5; with no profiles it gets 1.
        Profile newProfile = new Profile()
        {
            id = profiles.Count == 0 ? 1 : profiles.Max(p => p != null ? p.id : 0) + 1,
            name = nameInputField.text,
            playTime = 0
        };
        profiles.Add(newProfile);
        // SaveProfiles rewrites the file of every loaded profile, not only the new one.
        ProfileLoader.SaveProfiles(profiles);

        Hide();

        // The menu is rebuilt before it is shown, so the new profile is already in the list.
        menuViewController.Initialise();
        menuViewController.Show();
    }
}
