using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class TestCollision : MonoBehaviour
{
    List<GameObject> Characters;
    List<CharacterAnimation> CreatedCharacters;

    public GameObject[] WeaponPrefabs;
    public float Spacing = 2f;
    public Dropdown WeaponDropdown;
    public Dropdown AngleDropdown;

	void Start ()
    {
        var angleOptions = new List<string>();
        // Builds 19 options from -90 to 90 in steps of 10; Fire parses the selected text back into
        // degrees.
        for (int i = -90; i <= 90; i += 10)
        {
            angleOptions.Add(i.ToString());
        }

        AngleDropdown.ClearOptions();
        AngleDropdown.AddOptions(angleOptions);

        var weaponOptions = new List<string>();
        // These strings are child paths looked up with transform.Find in Fire, so they must match
        // the character prefab hierarchy.
        weaponOptions.Add("Body");
        weaponOptions.Add("Body/Head");
        WeaponDropdown.ClearOptions();
        WeaponDropdown.AddOptions(weaponOptions);

        CreatedCharacters = new List<CharacterAnimation>();
        Characters = new List<GameObject>();

        // Reads settings from Resources directly, so this scene can run without going through the
        // menu.
        GameSettings settings = Resources.Load<GameSettings>("GameSettings");
        foreach (var chr in settings.Characters)
        {
            Characters.Add(chr.CharacterPrefab);
        }
    }

    public void ResetCharacters()
    {
        // Characters from the previous reset are destroyed before new ones are spawned, so only
        // one set exists at a time.
        foreach (var character in CreatedCharacters)
        {
            Destroy(character.gameObject);
        }

        CreatedCharacters = new List<CharacterAnimation>();
        for (int i = 0; i < Characters.Count; ++i)
        {
            var objCharacter = GameObject.Instantiate(Characters[i]);
            var character = objCharacter.GetComponent<CharacterAnimation>();
            // Centres the row using integer division. With 3 characters, x becomes -1, 0 and 1
            // times Spacing. The floor offset, scaled by localScale.y, puts each character's feet
            // at y = 0.
            character.transform.position = new Vector3((i - Characters.Count / 2) * Spacing, 0, 0) - character.transform.localScale.y * character.Floor_Position.transform.localPosition;
            CreatedCharacters.Add(character);
        }
    }

    public void Fire()
    {
        // An angle of 0 points straight up, because sin is used for x and cos for y.
        float anglerad = Mathf.Deg2Rad * System.Convert.ToInt32(AngleDropdown.options[AngleDropdown.value].text);
        Vector2 vel = new Vector2(Mathf.Sin(anglerad), Mathf.Cos(anglerad));
        // Unit direction scaled to the configured maximum impact force.
        vel = Singleton<GameManager>.Instance.Config.GameSettings.MaxImpactForce * vel;
        foreach (var character in CreatedCharacters)
        {
            // The ragdoll must be live before the impulse, otherwise kinematic bodies ignore the
            // force.
            character.Ragdoll.EnableRagdoll();

            Transform targetWeapon = character.transform.Find(WeaponDropdown.options[WeaponDropdown.value].text);
            var rigidbody = targetWeapon.GetComponent<Rigidbody2D>();
            // The impulse acts at the centre of mass, so only the added spin turns the body.
            rigidbody.AddForceAtPosition(vel, rigidbody.worldCenterOfMass, ForceMode2D.Impulse);
            // A fixed spin is added so every test shot also tumbles.
            rigidbody.AddTorque(10f, ForceMode2D.Impulse);
        }
    }

    public void ReturnToMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void EnableRagdolls()
    {
        foreach (var character in CreatedCharacters)
        {
            character.Ragdoll.EnableRagdoll();
        }
    }

    public void UpdateWeapon()
    {
    }

	// Update is called once per frame
	void Update ()
    {
	    
	}
}
