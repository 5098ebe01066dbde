/*
 * Keeps the program's shared static state (camera list, camera profiles, active source, info flag
 * and snapshot folder) and stores it in XML files named after the executable. Camera settings go
 * to one file, with login name and password passed through EnCodeIt and restored by DeCodeIt.
 * Profiles are split between a default file and a user file, and user profile IDs below 100 are
 * raised by 100 on load. The aCameras and aCamProfiles properties load lazily on first read;
 * cameras must be loaded first, because profile loading keeps only types some camera uses and
 * writes each profile's array index back into the cameras' TypeIndex.
 */
using System;
using System.Text;
using System.Reflection;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace MisaLin
{
    class GlobalArea
    {
        /// <summary>
        /// Resolves the snapshot folder on first read and caches it in _SnapshotSavePath. Assigning
        /// string.Empty makes the next read resolve the default folder again.
        /// </summary>
        public static string SnapshotSavePath
        {
            get
            {
                // An empty value means "not resolved yet". LoadSettings also empties it when the
                // saved folder no longer exists, so a missing folder falls back to the default.
                if (_SnapshotSavePath == string.Empty)
                {
                    try
                    {
                        // Envir.GetSysFolder is tried first; any exception it throws sends the
                        // getter to the fallback below.
                        _SnapshotSavePath = Envir.GetSysFolder(Envir._MYPICTURES);
                    }
                    catch
                    {
                        // The fallback is the user's Personal folder, which becomes the cached
                        // value.
                        _SnapshotSavePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }
                }
                return _SnapshotSavePath;
            }
            set { _SnapshotSavePath = value; }
        }

        public const string cTitle = "RC Camera";
        public const string cCopyRight = "version 2.1 FREEWARE" + "\n\n" + "© 2009-10, Sample Author";
        /// <summary>
        /// XOR mask for the random seed written as the first field of every EnCodeIt result.
        /// DeCodeIt uses the same value to undo it, so changing it makes previously saved logins
        /// unreadable.
        /// </summary>
        public const int _key = 165;
        /// <summary>
        /// Starts empty so the SnapshotSavePath getter resolves a default on first use.
        /// </summary>
        private static string _SnapshotSavePath = string.Empty;
        private static string _SettingsPath;
        private static string _CamProfilesPath;
        private static string _CamProfilesDefPath;
        private static int _ActiveSourceID = 0;
        private static bool _HideInfo = false;
        /// <summary>
        /// Null means "not loaded", which makes the aCamProfiles getter call LoadCamProfiles.
        /// </summary>
        private static CamProfileItem[] _aCamProfiles=null;
        /// <summary>
        /// Null means "not loaded", which makes the aCameras getter call LoadSettings.
        /// </summary>
        private static CameraItem[] _aCameras = null;

        /// <summary>
        /// Produces "seed:" followed by one "n:" field per character, ending in a colon. Example:
        /// with a random seed of 100 the header is 100^165 = 193, so "193:". For the first
        /// character 'a' (97), i becomes 102, 97^102 = 7, plus 1 gives "8:". Because the seed is
        /// random, the same text encodes differently on each call.
        /// </summary>
        public static string EnCodeIt(string stext)
        {
            Random oRandom = new Random();
            // NextDouble is in [0,1), so the seed lies between 50 and 249 inclusive.
            int i = (int)(oRandom.NextDouble() * 200 + 50);
            // Texts shorter than 11 characters are padded with tabs, so the output always has at
            // least 11 character fields; longer texts are kept whole.
            string m = stext.PadRight(11, '\t');
            char[] letters = m.ToCharArray();
            int a;
            // Only the masked seed is stored, so the decoder can rebuild the same sequence of i
            // values.
            int o = i ^ _key;
            m = o.ToString() + ":";
            for (a = 0; a < letters.Length; a++)
            {
                // The key advances by 2 before every character; DeCodeIt must step identically for
                // the fields to line up.
                i++;
                i++;
                // A character XOR a positive int is never negative, so adding 1 keeps every field
                // at 1 or more. The "#" format, which prints nothing for 0, therefore always
                // yields digits.
                m += (1 + (letters[a] ^ i)).ToString("#") + ":";
            }
            return m;
        }

        /// <summary>
        /// Reverses EnCodeIt. Continuing the example, 193^165 gives back the seed 100; the first
        /// field 8 becomes (8-1)^102 = 97, which is 'a'. Decoding ends at the first tab of the
        /// padding, so an encoded empty string comes back as "".
        /// </summary>
        public static string DeCodeIt(string stext)
        {
            string m = stext;
            string[] p = m.Split(':');
            int i;
            try
            {
                // Unmasks the seed. Only this header parse is guarded; a non-number in a later
                // field throws from int.Parse inside the loop.
                i = System.Int32.Parse(p[0]) ^ _key;
            }
            catch
            {
                return ""; // тупо выходим если ошибка в цифрах
            }
            string textout = "";
            char c;
            // The trailing colon leaves an empty last element after Split, so the loop stops one
            // element short of it.
            for (int q = 1; q < p.Length - 1; q++)
            {
                if (p[q].Length <= 0) break;
                i++;
                i++;
                c = (char)((System.Int32.Parse(p[q]) - 1) ^ i);
                // символы ниже 0x10 (заполнение табуляцией) считаем концом строки
                if (c < (char)0x10) break;
                textout += c;
            }
            return textout;
            // посылаем результат вызывающему методу
        }

        /// <summary>
        /// Returns a copy one element longer, with the old items at the same indexes. Example: a
        /// 3-item array becomes 4 items, and index 3 holds the element type's default value, which
        /// the callers then overwrite. The input must not be null.
        /// </summary>
        public static Array IncArray(Array oldArray)
        {
            int iCount = 1;
            // получить текущий размер массива и увеличить на единицу 
            iCount = (oldArray.Length + 1);

            // создать новый массив с полученным размером
            Type t = oldArray.GetType().GetElementType();
            // The new array has the same element type as the input, so callers can cast the Array
            // result back to the typed array.
            Array newArray = Array.CreateInstance(t, iCount);

            // скопировать данные старого массива в новый
            Array.Copy(oldArray, newArray, iCount - 1);

            return newArray;
        }

        /// <summary>
        /// Returns a copy without the item at iItemPosition, which must be between 0 and Length-1.
        /// Example: removing index 2 from 5 items copies indexes 0 and 1, then copies 3 and 4 down
        /// into slots 2 and 3.
        /// </summary>
        public static Array DelArrayItem(Array oldArray, int iItemPosition)
        {

            int iCount = oldArray.Length;
            Type t = oldArray.GetType().GetElementType();
            Array newArray = Array.CreateInstance(t, iCount - 1);
            // Copies the part before the removed item, if any.
            if (iItemPosition > 0)
                Array.Copy(oldArray, newArray, iItemPosition);
            // Copies the part after the removed item, shifted left by one; this is skipped when
            // the last item is removed.
            if (iItemPosition < iCount - 1)
                Array.Copy(oldArray, iItemPosition + 1, newArray, iItemPosition, iCount - 1 - iItemPosition);
            return newArray;
        }

        public static int ActiveSourceID { get { return _ActiveSourceID; } set { _ActiveSourceID = value; } }
        public static bool HideInfo { get { return _HideInfo; } set { _HideInfo = value; } }
        /// <summary>
        /// Reading this first triggers LoadCamProfiles, which reads _aCameras directly. Read
        /// aCameras first so the camera list is loaded.
        /// </summary>
        public static CamProfileItem[] aCamProfiles { get { if (_aCamProfiles == null) LoadCamProfiles(); return _aCamProfiles; } set { _aCamProfiles = value; } }
        public static CameraItem[] aCameras { get { if (_aCameras == null) LoadSettings(); return _aCameras; } set { _aCameras = value; } }

        static GlobalArea()
        {
            _SettingsPath = System.IO.Path.ChangeExtension(Assembly.GetExecutingAssembly().GetName().CodeBase, "xml");
            // Workaround to handle space in the MyPath
            _SettingsPath = new Uri(_SettingsPath).LocalPath;

            _CamProfilesDefPath = System.IO.Path.ChangeExtension(Assembly.GetExecutingAssembly().GetName().CodeBase, "pfl");
            // Workaround to handle space in the MyPath
            _CamProfilesDefPath = new Uri(_CamProfilesDefPath).LocalPath;

            _CamProfilesPath = Assembly.GetExecutingAssembly().GetName().CodeBase;
            // Passing null to ChangeExtension removes the extension, so the suffix replaces
            // ".exe".
            _CamProfilesPath = Path.ChangeExtension(_CamProfilesPath, null) + "_CamProfiles.xml";
            // Workaround to handle space in the MyPath
            _CamProfilesPath = new Uri(_CamProfilesPath).LocalPath;
        }

        /// <summary>
        /// Writes entries iStart through iEnd inclusive as CamProfile elements, overwriting any
        /// existing file. If iEnd is less than iStart, the root element is written with no
        /// children.
        /// </summary>
        private static void _SaveCamProfilesToFile(CamProfileItem[] aCamProf, int iStart, int iEnd, string sFilePath)
        {
            XmlTextWriter xmlwriter = new XmlTextWriter(sFilePath, System.Text.Encoding.UTF8);
            xmlwriter.Formatting = Formatting.Indented;
            xmlwriter.WriteStartDocument();
            xmlwriter.WriteComment("RC Camera Profiles database");
            xmlwriter.WriteStartElement("CamProfiles");

            for (int i = iStart; i <= iEnd; i++)
            {
                xmlwriter.WriteStartElement("CamProfile");

                // The profile's Type is stored under the ID attribute, and the loader reads it
                // back into Type.
                xmlwriter.WriteStartAttribute("ID"); xmlwriter.WriteString(aCamProf[i].Type.ToString());
                xmlwriter.WriteStartAttribute("Name"); xmlwriter.WriteString(aCamProf[i].Name);
                xmlwriter.WriteStartAttribute("UseHTTP10"); xmlwriter.WriteString(aCamProf[i].bUseHTTP10.ToString());

                xmlwriter.WriteStartAttribute("cmdGetInfo"); xmlwriter.WriteString(aCamProf[i].cmdGetInfo);
                xmlwriter.WriteStartAttribute("resGetInfoField"); xmlwriter.WriteString(aCamProf[i].resGetInfoField);

                xmlwriter.WriteStartAttribute("cmdGetImage"); xmlwriter.WriteString(aCamProf[i].cmdGetImage);

                xmlwriter.WriteStartAttribute("UsePTZCmd"); xmlwriter.WriteString(aCamProf[i].bUsePTZCmd.ToString());
                xmlwriter.WriteStartAttribute("cmdPTZLeft"); xmlwriter.WriteString(aCamProf[i].cmdPTZLeft);
                xmlwriter.WriteStartAttribute("cmdPTZRight"); xmlwriter.WriteString(aCamProf[i].cmdPTZRight);
                xmlwriter.WriteStartAttribute("cmdPTZUp"); xmlwriter.WriteString(aCamProf[i].cmdPTZUp);
                xmlwriter.WriteStartAttribute("cmdPTZDown"); xmlwriter.WriteString(aCamProf[i].cmdPTZDown);
                xmlwriter.WriteStartAttribute("cmdPTZHome"); xmlwriter.WriteString(aCamProf[i].cmdPTZHome);
                xmlwriter.WriteStartAttribute("cmdPTZZoomIn"); xmlwriter.WriteString(aCamProf[i].cmdPTZZoomIn);
                xmlwriter.WriteStartAttribute("cmdPTZZoomOut"); xmlwriter.WriteString(aCamProf[i].cmdPTZZoomOut);
                // Each WriteStartAttribute relies on the writer closing the attribute before it;
                // this single WriteEndAttribute closes the last one before the element ends.
                xmlwriter.WriteEndAttribute();
                xmlwriter.WriteEndElement();
            }

            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndDocument();
            xmlwriter.Close();
        }

        /// <summary>
        /// Splits the array at the first profile whose Type is 100 or more. Everything before it
        /// goes to the default file and the rest to the user file. Example: types [1,2,3,4,105,106]
        /// give a count of 4, so indexes 0..3 go to the .pfl file and 4..5 go to the user file.
        /// Defaults must therefore come first in the array.
        /// </summary>
        public static void SaveCamProfiles(CamProfileItem[] aCamProfiles)
        {
            int iEndDefaultCamProfiles = 0;


            foreach (CamProfileItem CamProf in aCamProfiles)
            {
                // Counting stops at the first user-range Type, so a low Type that appears after it
                // is saved with the user profiles.
                if (CamProf.Type >= 100) break; else iEndDefaultCamProfiles++;
            }

            // The default file is always rewritten, even with zero entries when the first profile
            // is already in the user range.
            _SaveCamProfilesToFile(aCamProfiles, 0, iEndDefaultCamProfiles - 1, _CamProfilesDefPath);
            if (iEndDefaultCamProfiles < aCamProfiles.Length)
                _SaveCamProfilesToFile(aCamProfiles, iEndDefaultCamProfiles, aCamProfiles.Length - 1, _CamProfilesPath);
            else // подчищаем файл профилей пользователя _CamProfilesPath если все профили базовые, 
                if (File.Exists(_CamProfilesPath))
                File.Delete(_CamProfilesPath);
        }

        /// <summary>
        /// Returns the index of the first camera whose Type equals the profile type, or -1 if none
        /// does. The ref parameter hides the static field of the same name.
        /// </summary>
        public static int LookCamProfileInSources(ref CameraItem[] _aCameras, int iCamProfileType)
        {
            for (int i = 0; i < _aCameras.Length; i++)
                if (_aCameras[i].Type == iCamProfileType) return i;
            return -1;
        }

        /// <summary>
        /// Points every camera of the given type at the profile's index in the loaded profile
        /// array.
        /// </summary>
        private static void SetCamProfileInSources(ref CameraItem[] _aCameras, int iCamProfileType, int iCamProfileTypeIndex)
        {
            for (int i = 0; i < _aCameras.Length; i++)
                if (_aCameras[i].Type == iCamProfileType) _aCameras[i].TypeIndex = iCamProfileTypeIndex;
        }

        /// <summary>
        /// Passes the _aCameras field itself, not the aCameras property, so LoadSettings is not
        /// triggered here. The lookup reads the array's Length, so cameras must already be loaded.
        /// </summary>
        public static void LoadCamProfiles()
        {
            _aCamProfiles = LoadCamProfiles(false, ref _aCameras);
        }

        /// <summary>
        /// With bLoadAllCamProfiles false, only profiles used by a camera are returned, and the
        /// cameras' TypeIndex values are updated; with true, every profile is returned. Default
        /// profiles are loaded first, as read-only, and user profiles are appended after them.
        /// </summary>
        public static CamProfileItem[] LoadCamProfiles(bool bLoadAllCamProfiles, ref CameraItem[] _aCameras)
        {

            if (!File.Exists(_CamProfilesDefPath))
            { // одноразово создаем базовый файл, если его нет

                // Elements of a fresh array are assigned field by field without new, which works
                // only because CamProfileItem is a value type; each assignment below therefore
                // copies the whole entry.
                CamProfileItem[] aCamProfilesDef = new CamProfileItem[4];
                aCamProfilesDef[0].Type = (int)TCamProfile.TYPE_TRENDNET;
                aCamProfilesDef[0].Name = "TRENDnet";
                aCamProfilesDef[0].bUseHTTP10 = false;
                aCamProfilesDef[0].cmdGetInfo = "/cgi/admin/param.cgi?action=alllist";
                aCamProfilesDef[0].resGetInfoField = "ModelName=";
                aCamProfilesDef[0].cmdGetImage = "/cgi/jpg/image.cgi ";
                aCamProfilesDef[0].bUsePTZCmd = false;
                aCamProfilesDef[0].cmdPTZLeft = string.Empty;
                aCamProfilesDef[0].cmdPTZRight = string.Empty;
                aCamProfilesDef[0].cmdPTZUp = string.Empty;
                aCamProfilesDef[0].cmdPTZDown = string.Empty;
                aCamProfilesDef[0].cmdPTZHome = string.Empty;
                aCamProfilesDef[0].cmdPTZZoomIn = string.Empty;
                aCamProfilesDef[0].cmdPTZZoomOut = string.Empty;

                // The second entry starts as a copy of the first and overrides only its type, name
                // and movement commands; its zoom commands stay empty.
                aCamProfilesDef[1] = aCamProfilesDef[0];
                aCamProfilesDef[1].Type = (int)TCamProfile.TYPE_TRENDNET_PTZ;
                aCamProfilesDef[1].Name = "TRENDnet PTZ";

                aCamProfilesDef[1].bUsePTZCmd = true;
                aCamProfilesDef[1].cmdPTZLeft = "/cgi/admin/ptctrl.cgi?action=movedegree&Cmd=left&Degree=15";
                aCamProfilesDef[1].cmdPTZRight = "/cgi/admin/ptctrl.cgi?action=movedegree&Cmd=right&Degree=15";
                aCamProfilesDef[1].cmdPTZUp = "/cgi/admin/ptctrl.cgi?action=movedegree&Cmd=up&Degree=3";
                aCamProfilesDef[1].cmdPTZDown = "/cgi/admin/ptctrl.cgi?action=movedegree&Cmd=down&Degree=3";
                aCamProfilesDef[1].cmdPTZHome = "/cgi/admin/ptctrl.cgi?action=move&Cmd=home";

                aCamProfilesDef[2] = aCamProfilesDef[0];
                aCamProfilesDef[2].Type = (int)TCamProfile.TYPE_AXIS;
                aCamProfilesDef[2].Name = "AXIS";
                aCamProfilesDef[2].cmdGetInfo = "/axis-cgi/view/param.cgi?action=list&CamProfile";
                aCamProfilesDef[2].resGetInfoField = "root.Brand.ProdNbr=";
                aCamProfilesDef[2].cmdGetImage = "/axis-cgi/jpg/image.cgi?resolution=640x480";

                // The fourth entry copies the third's info and image commands and then adds all
                // seven PTZ commands.
                aCamProfilesDef[3] = aCamProfilesDef[2];
                aCamProfilesDef[3].Type = (int)TCamProfile.TYPE_AXIS_PTZ;
                aCamProfilesDef[3].Name = "AXIS PTZ";

                aCamProfilesDef[3].bUsePTZCmd = true;
                aCamProfilesDef[3].cmdPTZLeft = "/axis-cgi/com/ptz.cgi?move=left";
                aCamProfilesDef[3].cmdPTZRight = "/axis-cgi/com/ptz.cgi?move=right";
                aCamProfilesDef[3].cmdPTZUp = "/axis-cgi/com/ptz.cgi?move=up";
                aCamProfilesDef[3].cmdPTZDown = "/axis-cgi/com/ptz.cgi?move=down";
                aCamProfilesDef[3].cmdPTZHome = "/axis-cgi/com/ptz.cgi?move=home";
                aCamProfilesDef[3].cmdPTZZoomIn = "/axis-cgi/com/ptz.cgi?rzoom=400";
                aCamProfilesDef[3].cmdPTZZoomOut = "/axis-cgi/com/ptz.cgi?rzoom=-400";

                // The generated entries are sent through SaveCamProfiles, which splits them by
                // Type, so the files are then read back like any saved profiles.
                SaveCamProfiles(aCamProfilesDef);
                aCamProfilesDef = null;
            }

            // Starts non-null and empty, so the loader grows it with IncArray for each profile it
            // keeps.
            CamProfileItem[] aCamProfiles = new CamProfileItem[0];

            _LoadCamProfilesFromFile(ref aCamProfiles, bLoadAllCamProfiles, ref _aCameras, _CamProfilesDefPath, true);

            // The user file is optional; SaveCamProfiles deletes it when no user-range profiles
            // exist.
            if (File.Exists(_CamProfilesPath))
                _LoadCamProfilesFromFile(ref aCamProfiles, bLoadAllCamProfiles, ref _aCameras, _CamProfilesPath, false);

            return aCamProfiles;
        }

        /// <summary>
        /// Appends matching profiles from one file to _aCamProfiles. bReadOnly is stamped on every
        /// profile read from this file. Parse errors in ID, UseHTTP10 or UsePTZCmd propagate to the
        /// caller after the finally block closes the reader.
        /// </summary>
        private static void _LoadCamProfilesFromFile(ref CamProfileItem[] _aCamProfiles, bool bLoadAllCamProfiles, ref CameraItem[] _aCameras, string sFilePath, bool bReadOnly)
        {
            XmlTextReader xmlReader = new XmlTextReader(sFilePath);
            // A null resolver stops the reader from fetching external DTDs or entities named in
            // the file.
            xmlReader.XmlResolver = null;
            try
            {
                // One struct is reused for all elements, and only Type is reset for each new
                // element. A CamProfile that omits an attribute therefore inherits that value from
                // the previous profile, including PTZ commands cleared below.
                CamProfileItem oCamProfile = new CamProfileItem();
                oCamProfile.bReadOnly = bReadOnly;
                while (xmlReader.Read())
                {
                    xmlReader.MoveToElement();
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        string sElementName = xmlReader.Name;
                        switch (sElementName)
                        {
                            case "CamProfile":
                                // -1 marks "no ID seen"; an element without an ID attribute is not
                                // stored.
                                oCamProfile.Type = -1;
                                for (int i = 0; i < xmlReader.AttributeCount; i++)
                                {
                                    xmlReader.MoveToAttribute(i);
                                    switch (xmlReader.Name)
                                    {
                                        case "ID": oCamProfile.Type = int.Parse(xmlReader.Value); break;
                                        case "Name": oCamProfile.Name = xmlReader.Value; break;
                                        case "UseHTTP10": oCamProfile.bUseHTTP10 = bool.Parse(xmlReader.Value); break;

                                        case "cmdGetInfo": oCamProfile.cmdGetInfo = xmlReader.Value; break;
                                        case "resGetInfoField": oCamProfile.resGetInfoField = xmlReader.Value; break;

                                        case "cmdGetImage": oCamProfile.cmdGetImage = xmlReader.Value; break;

                                        case "UsePTZCmd": oCamProfile.bUsePTZCmd = bool.Parse(xmlReader.Value); break;
                                        case "cmdPTZLeft": oCamProfile.cmdPTZLeft = xmlReader.Value; break;
                                        case "cmdPTZRight": oCamProfile.cmdPTZRight = xmlReader.Value; break;
                                        case "cmdPTZUp": oCamProfile.cmdPTZUp = xmlReader.Value; break;
                                        case "cmdPTZDown": oCamProfile.cmdPTZDown = xmlReader.Value; break;
                                        case "cmdPTZHome": oCamProfile.cmdPTZHome = xmlReader.Value; break;
                                        case "cmdPTZZoomIn": oCamProfile.cmdPTZZoomIn = xmlReader.Value; break;
                                        case "cmdPTZZoomOut": oCamProfile.cmdPTZZoomOut = xmlReader.Value;
                                            break;
                                    }
                                }

                                if (oCamProfile.Type != -1)
                                {
                                    // User profiles are moved above the default range, so user ID
                                    // 5 becomes 105 and cannot clash with a default ID 5. It also
                                    // matches the split rule in SaveCamProfiles.
                                    if ((!bReadOnly) && (oCamProfile.Type < 100)) oCamProfile.Type += 100;
                                    int iSourceIndex = LookCamProfileInSources(ref _aCameras, oCamProfile.Type); // check profile is using
                                    // Decides whether the profile is kept: it is kept when all
                                    // profiles were requested or when some camera uses this type.
                                    if ((bLoadAllCamProfiles) || (iSourceIndex != -1))
                                    {
                                        if (_aCamProfiles != null) _aCamProfiles = (CamProfileItem[])IncArray(_aCamProfiles);
                                        else _aCamProfiles = new CamProfileItem[1];

                                        if (!bLoadAllCamProfiles)
                                        {
                                            // When only used profiles are loaded, the PTZ command
                                            // strings are emptied if PTZ is off.
                                            if (!oCamProfile.bUsePTZCmd)
                                            { // обнуляем PTZ входы с неактивной PTZ
                                                oCamProfile.cmdPTZLeft = string.Empty;
                                                oCamProfile.cmdPTZRight = string.Empty;
                                                oCamProfile.cmdPTZUp = string.Empty;
                                                oCamProfile.cmdPTZDown = string.Empty;
                                                oCamProfile.cmdPTZHome = string.Empty;
                                                oCamProfile.cmdPTZZoomIn = string.Empty;
                                                oCamProfile.cmdPTZZoomOut = string.Empty;
                                            }
                                            else
                                            {
                                                // When PTZ is on, it stays on only if at least one
                                                // of the seven commands is non-empty.
                                                oCamProfile.bUsePTZCmd = !((oCamProfile.cmdPTZLeft == string.Empty) && (oCamProfile.cmdPTZRight == string.Empty) && (oCamProfile.cmdPTZUp == string.Empty) && (oCamProfile.cmdPTZDown == string.Empty) && (oCamProfile.cmdPTZHome == string.Empty) && (oCamProfile.cmdPTZZoomIn == string.Empty) && (oCamProfile.cmdPTZZoomOut == string.Empty));
                                            }
                                        }
                                        // Stores a copy of the struct, so later changes to
                                        // oCamProfile do not alter stored entries.
                                        _aCamProfiles[_aCamProfiles.Length - 1] = oCamProfile;
                                        // The new profile's index becomes the TypeIndex of every
                                        // camera with this type.
                                        if (iSourceIndex != -1) SetCamProfileInSources(ref _aCameras, oCamProfile.Type, _aCamProfiles.Length - 1);
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            finally
            {
                if (xmlReader != null) xmlReader.Close();
            }
        }

        /// <summary>
        /// Overwrites the settings file with every camera, then ActiveSourceID, SnapshotSavePath
        /// and HideInfo. It reads the _aCameras field directly, so the cameras must already be
        /// loaded or created. TypeIndex is not saved, because profile loading recomputes it.
        /// </summary>
        public static void SaveSettings()
        {
            XmlTextWriter xmlwriter = new XmlTextWriter(_SettingsPath, System.Text.Encoding.UTF8);

            xmlwriter.Formatting = Formatting.Indented;

            xmlwriter.WriteStartDocument();
            xmlwriter.WriteComment("RC Camera configuration file");
            xmlwriter.WriteStartElement("Configuration");

            for (int i = 0; i < _aCameras.Length; i++)
            {
                xmlwriter.WriteStartElement("Camera");

                // ID is the camera's position at save time; LoadSettings ignores it and rebuilds
                // order from the element sequence.
                xmlwriter.WriteStartAttribute("ID"); xmlwriter.WriteString(i.ToString());
                xmlwriter.WriteStartAttribute("Name"); xmlwriter.WriteString(_aCameras[i].Name);
                xmlwriter.WriteStartAttribute("Type"); xmlwriter.WriteString(_aCameras[i].Type.ToString());

                xmlwriter.WriteStartAttribute("Source"); xmlwriter.WriteString(_aCameras[i].Source);
                xmlwriter.WriteStartAttribute("Port"); xmlwriter.WriteString(_aCameras[i].Port.ToString());
                // Each save produces different text for the same login because EnCodeIt uses a
                // random seed.
                xmlwriter.WriteStartAttribute("LoginName"); xmlwriter.WriteString(EnCodeIt(_aCameras[i].LoginName));
                xmlwriter.WriteStartAttribute("LoginPassword"); xmlwriter.WriteString(EnCodeIt(_aCameras[i].LoginPassword));
                xmlwriter.WriteStartAttribute("RefreshInterval"); xmlwriter.WriteString(_aCameras[i].RefreshInterval.ToString());
                xmlwriter.WriteEndAttribute();
                xmlwriter.WriteEndElement();
            }
            xmlwriter.WriteElementString("ActiveSourceID", _ActiveSourceID.ToString());
            // Goes through the property, so an unresolved folder is saved as the resolved default
            // path.
            xmlwriter.WriteElementString("SnapshotSavePath", SnapshotSavePath);
            xmlwriter.WriteElementString("HideInfo", _HideInfo.ToString());

            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndDocument();
            xmlwriter.Close();
        }

        /// <summary>
        /// Replaces _aCameras with the cameras read from the settings file. If the file does not
        /// exist, three demo cameras are written first and then read back, so they also go through
        /// the encode and decode round trip.
        /// </summary>
        public static void LoadSettings()
        {
            if (!File.Exists(_SettingsPath))
            {
                _aCameras = new CameraItem[3];
                _aCameras[0].Name = "TV-IP422W Demo";
                _aCameras[0].Type = (int)TCamProfile.TYPE_TRENDNET_PTZ;
                _aCameras[0].Source = "203.0.113.2";
                _aCameras[0].Port = 9190;
                _aCameras[0].LoginName = "guest";
                _aCameras[0].LoginPassword = "guest";
                _aCameras[0].RefreshInterval = 20;

                _aCameras[1].Name = "AXIS 215PTZ Demo";
                _aCameras[1].Type = (int)TCamProfile.TYPE_AXIS_PTZ;
                _aCameras[1].Source = "extcam-10.se.axis.com";
                _aCameras[1].Port = 80;
                _aCameras[1].LoginName = "root";
                _aCameras[1].LoginPassword = "admin";
                _aCameras[1].RefreshInterval = 20;

                _aCameras[2].Name = "AXIS 207MW Demo";
                _aCameras[2].Type = (int)TCamProfile.TYPE_AXIS;
                _aCameras[2].Source = "extcam-2.se.axis.com";
                _aCameras[2].Port = 80;
                _aCameras[2].LoginName = "root";
                _aCameras[2].LoginPassword = "admin";
                _aCameras[2].RefreshInterval = 20;

                // Creates the file; execution continues into the reader below instead of
                // returning.
                SaveSettings();
            }

            XmlTextReader xmlReader=new XmlTextReader(_SettingsPath);
            xmlReader.XmlResolver = null;
            try
            {
                // A single struct is reused for every Camera element; Source, Type and TypeIndex
                // are reset after each stored camera.
                CameraItem oCameraItem = new CameraItem();
                oCameraItem.Source = null;
                oCameraItem.Type = -1;
                // -1 stays until LoadCamProfiles finds a matching profile and sets the real index.
                oCameraItem.TypeIndex = -1;

                // The array starts empty and non-null, so each camera grows it through IncArray.
                _aCameras = new CameraItem[0];

                while (xmlReader.Read())
                {
                    xmlReader.MoveToElement();
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        switch (xmlReader.Name)
                        {
                            case "Camera":
                                for (int i = 0; i < xmlReader.AttributeCount; i++)
                                {
                                    xmlReader.MoveToAttribute(i);
                                    switch (xmlReader.Name)
                                    {
                                        case "Name": oCameraItem.Name = xmlReader.Value; break;
                                        case "Type": oCameraItem.Type = int.Parse(xmlReader.Value); break;
                                        case "Source": oCameraItem.Source = xmlReader.Value; break;
                                        case "Port": oCameraItem.Port = int.Parse(xmlReader.Value); break;
                                        case "LoginName": oCameraItem.LoginName = DeCodeIt(xmlReader.Value); break;
                                        case "LoginPassword": oCameraItem.LoginPassword = DeCodeIt(xmlReader.Value); break;
                                        case "RefreshInterval": oCameraItem.RefreshInterval = int.Parse(xmlReader.Value); break;
                                    }
                                }
                                // A Camera element without a Source attribute is not stored. Its
                                // other values, including Type, carry into the next Camera element
                                // unless that element overwrites them.
                                if (oCameraItem.Source != null)
                                {
                                    if (_aCameras != null) _aCameras = (CameraItem[])IncArray(_aCameras);
                                    else _aCameras = new CameraItem[1];



                                    _aCameras[_aCameras.Length - 1] = oCameraItem;
                                    oCameraItem.Source = null;
                                    oCameraItem.Type = -1;
                                    oCameraItem.TypeIndex = -1;
                                }
                                break;
                            case "ActiveSourceID":
                                // Read steps onto the element's text node, whose Value is parsed.
                                // An unparsable value sets the ID to 0.
                                xmlReader.Read();
                                try
                                {
                                    _ActiveSourceID = int.Parse(xmlReader.Value);
                                }
                                catch { _ActiveSourceID = 0; }
                                break;
                            case "SnapshotSavePath":
                                xmlReader.Read();
                                try
                                {
                                    _SnapshotSavePath = xmlReader.Value;
                                    // A folder that no longer exists is dropped, so
                                    // SnapshotSavePath falls back to its default.
                                    if (!System.IO.Directory.Exists(_SnapshotSavePath)) _SnapshotSavePath = string.Empty;
                                }
                                catch { }
                                break;
                            case "HideInfo":
                                xmlReader.Read();
                                try
                                {
                                    // Anything other than a Boolean string gives false.
                                    _HideInfo = bool.Parse(xmlReader.Value);
                                }
                                catch { _HideInfo = false; }
                                break;
                        }
                    }
                }
            }
            finally
            {
                if (xmlReader != null)
                    xmlReader.Close();
            }
        }



    }

}
