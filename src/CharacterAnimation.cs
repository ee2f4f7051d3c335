/*
 * Holds a character model's animator, ragdoll and body child, and on Init takes the character's
 * settings and plays its greeting sound.
 */
using UnityEngine;

public class CharacterAnimation : MonoBehaviour
{
    public GameObject Weapon_Position;
    public GameObject Floor_Position;
    [HideInInspector]
    public GameObject Body_Position;

    [HideInInspector]
    public Character Character;

    [HideInInspector]
    public CharacterData CharacterSettings;

    [HideInInspector]
    public Animator Animator;

    [HideInInspector]
    public Ragdoll Ragdoll;

    private bool _greetingEnded;

    private void Awake()
    {
        Animator = GetComponent<Animator>();
        Ragdoll = GetComponent<Ragdoll>();

        // Needs a child named Body; without one, Find returns null and reading gameObject throws.
        Body_Position = transform.Find("Body").gameObject;
    }

    public void Init(Character character, bool use_sound = true)
    {
        Character = character;
        CharacterSettings = character._settings;

        if (use_sound)
        {
            Singleton<SoundManager>.Instance.PlayEffect(CharacterSettings.GreetingSound);
        }
    }

    /// <summary>
    /// For use without a Character: only the settings are stored, and the greeting always plays.
    /// </summary>
    public void Init(CharacterData settings)
    {
        CharacterSettings = settings;
        Singleton<SoundManager>.Instance.PlayEffect(CharacterSettings.GreetingSound);
    }
}
