/*
 * Pairs a language name with its sprite, and a system language with a name.
 */
using System;
using UnityEngine;

[Serializable]
public class LanguageSetting
{
    public string LanguageName;
    public Sprite LanguageImage;
}

[Serializable]
public class LanguageMapping
{
	public SystemLanguage Language;
	public string TargetName;
}
