/*
 * Static helpers that load assets by name from fixed Resources subfolders. The prefab and particle
 * loaders return an instantiated clone; the others return the loaded asset itself.
 */
using UnityEngine;

public static class ResourcesManager
{
    public static GameObject LoadCustomization(string name)
    {
        Object obj = Resources.Load("Customization/" + name);

        if (obj != null)
            return MonoBehaviour.Instantiate(obj) as GameObject;
        else 
        {
            // A missing customization yields an empty object named after it instead of null.
            return new GameObject(name + "_Placeholder");
        }
    }

    public static GameObject LoadObjectPrefab(string name)
    {
        return GameObject.Instantiate(Resources.Load("Prefabs/" + name)) as GameObject;
    }

    public static Font LoadFont(string name)
    {
        return Resources.Load<Font>("Fonts/" + name);
    }

    public static Sprite LoadUISprite(string name)
    {
        return Resources.Load<Sprite>("UI/" + name);
    }

    public static Sprite LoadAtlasSprite(string atlas, string name)
    {
        Sprite[] sprites = Resources.LoadAll<Sprite>("Atlases/" + atlas);

        foreach (var sprite in sprites)
        {
            // Matches only a sprite whose name is the requested name plus ".png".
            if (sprite.name.Equals(name + ".png"))
            {
                return sprite;
            }
        }

        // When no sprite matches, it falls back to loading a single sprite from the atlas path
        // itself.
        return Resources.Load<Sprite>("Atlases/" + atlas);
    }

    public static Texture2D LoadImage(string name)
    {
        return Resources.Load<Texture2D>("Textures/" + name);
    }

    public static GameObject LoadParticle(string name)
    {
        return GameObject.Instantiate(Resources.Load("Particles/" + name)) as GameObject;
    }

    public static AudioClip LoadMusic()
    {
        // The settings controller plays this clip as its main theme.
        return Resources.Load<AudioClip>("Sounds/MainTheme");
    }
}
