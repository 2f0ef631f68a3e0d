/*
 * Holds a major, minor and patch number and an Android build number set in the inspector, and
 * formats them. GetGameVersion appends "-editor" in editor play mode; otherwise it appends the
 * tag, build number and an optional "-dev". GetCleanVersion gives only the three numbers. The
 * nested Version struct either wraps three numbers or parses a dotted string, recording whether
 * parsing succeeded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameVersion : MonoBehaviour
{
    public int MajorVersion;
    public int MinorVersion;
    public int PatchVersion;
    public int BuildNumberAndroid;

    [Tooltip("Is always 'editor' when run in editor")]
    public string VersionTag = string.Empty;

    public bool Development = true;

    public string IncrementalBuildString
    {
        get { return BuildNumberAndroid.ToString(); }
    }

    public struct Version
    {
        public readonly int Major;
        public readonly int Minor;
        public readonly int Patch;

        public readonly bool Valid;
        public readonly string VersionString;

        public Version(int major, int minor, int patch)
        {
            Major = major;
            Minor = minor;
            Patch = patch;

            Valid = true;

            VersionString = Major + "." + Minor + "." + Patch;
        }

        public Version(string versionString)
        {
            // Splitting on both '.' and '-' turns "1.2.3-beta" into four parts; only the first
            // three are parsed and the rest are ignored.
            string[] subVersions = versionString.Split(new[] {'.', '-'});

            // Fewer than three parts gives an invalid 0.0.0 version.
            if (subVersions.Length < 3)
            {
                Major = 0;
                Minor = 0;
                Patch = 0;
                Valid = false;
            }
            else
            {
                Valid = true;
                // With &=, Valid stays false once any part fails, and TryParse sets a failed part
                // to 0; for example, "1.x.3" yields 1, 0, 3 with Valid false.
                Valid &= int.TryParse(subVersions[0], out Major);
                Valid &= int.TryParse(subVersions[1], out Minor);
                Valid &= int.TryParse(subVersions[2], out Patch);
            }

            // An invalid parse keeps the fixed text "0.0.0-invalid" rather than the input.
            VersionString = Valid ? versionString : "0.0.0-invalid";
        }

        public string ToUnderScoreString()
        {
            return Major + "_" + Minor + "_" + Patch;
        }
    }

    public string GetGameVersion()
    {
        string s = string.Empty;

        // In editor play mode the suffix is only "-editor". Otherwise, for 1, 2, 3 with tag "rc",
        // build 45 and Development on, the result is "1.2.3-rc45-dev".
        if (Application.isEditor && Application.isPlaying)
        {
            s = "-editor";
        }
        else
        {
            s = "-" + VersionTag + IncrementalBuildString;
            if (Development)
                s += "-dev";
        }

        return string.Format("{0}.{1}.{2}{3}", MajorVersion, MinorVersion, PatchVersion, s);
    }

    public string GetCleanVersion()
    {
        return string.Format("{0}.{1}.{2}", MajorVersion, MinorVersion, PatchVersion);
    }

    public GameVersion.Version GetVersion()
    {
        return new GameVersion.Version(MajorVersion, MinorVersion, PatchVersion);
    }
}
