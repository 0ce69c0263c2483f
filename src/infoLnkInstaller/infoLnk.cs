/*
 * Creates a desktop shortcut for each yearly data folder of the form X:\VINFOnn\MAIN on the drive
 * that holds the current year's folder. Main first has TraziInfo set the static vinfoPutanja by
 * probing the ready drives. TraziIzvrsniFajl then derives its drive from that value to find the
 * runtime executable, so this order of calls must hold. TraziBrojGodina turns the path's two-digit
 * year into a table of years from 7 up to it, builds the folder paths, drops those that do not
 * exist and saves one shortcut per remaining folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IWshRuntimeLibrary;

/*
 * NAPOMENA: Predvidjeno je postojanje samo 30 foldera sa Infom.
*/

namespace infoLnkInstaller
{
    class Program
    {
        /// <summary>
        /// Any exception from the steps below ends the run with only its message printed.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                Console.WriteLine("Napravio me: PetarJovic");
                TraziInfo.NadjiDiskove();
                string izvrsniFajl = TraziIzvrsniFajl.VFPputanja();
                string vinfoPath = TraziInfo.vinfoPutanja;
                string icoPath = null;

                // The icon is looked up in syswow64 before system32; if neither has it, icoPath
                // stays null and is still passed on as the shortcut icon.
                if(File.Exists(@"C:\windows\syswow64\vinfo.ico"))
                {
                    icoPath = @"C:\windows\syswow64\vinfo.ico";
                }
                else if(File.Exists(@"C:\windows\system32\vinfo.ico"))
                {
                    icoPath = @"C:\windows\system32\vinfo.ico";
                }

                Console.WriteLine("Info putanja: " + vinfoPath + "  Runtime putanja: " + izvrsniFajl);
                Console.WriteLine("Za nastavak pritisni bilo koji taster");
                // Waits for Enter so the user can check both paths before any shortcut is written.
                Console.ReadLine();
                TraziBrojGodina.NadjiIh(vinfoPath, icoPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }

    class TraziBrojGodina
    {
        /// <summary>
        /// Slot n holds n once filled; unfilled slots stay 0, which later code treats as empty.
        /// </summary>
        public static int[] godine = new int[30];

        public static void NadjiIh(string ulazni, string icoPath)
        {
            string broj;
            int broj_godine = 0;

            // With "C:\VINFO24\MAIN", Remove(10) leaves "C:\VINFO24" and Remove(0,8) leaves "24";
            // a failed parse leaves broj_godine at 0, so no slot is filled.
            broj = ulazni.Remove(10).Remove(0,8);
            Int32.TryParse(broj, out broj_godine);
            

            //Trazi godine u rangu 07-30 i stavlja ih u niz od 30 elemenata, njihova pozicija u nizu = godina.
            foreach (var god in godine)
            {
                // Each pass fills one or two years and counts down. For 24 the first test fills 24
                // down to 10; on the pass that fills 10 the second test also fills 9, and the next
                // pass fills 8 and 7, stopping at 6. That leaves slots 7 to 24 set, 18 in all.
                if(broj_godine > 7)
                {
                    godine[broj_godine] = broj_godine;
                    broj_godine--;
                }
                if(broj_godine < 10 && broj_godine > 6)
                {
                    godine[broj_godine] = broj_godine;
                    broj_godine--;
                }                
            }

            int velicinaNiza = 0;
            foreach (var godina in godine)
            {
                if(godina != 0)
                {
                    velicinaNiza = velicinaNiza + 1;
                }
            }

            NizGodina(velicinaNiza, ulazni, icoPath);

        }

        static void NizGodina(int duzinaNiza, string ulazni, string icoPath)
        {
            string[] infoGodine = new string[duzinaNiza];


            // j walks the year table while i advances only on filled slots, so infoGodine gets the
            // years in ascending order with no gaps.
            for(int i = 0, j = 0; i < infoGodine.Length; j++)
            {
                if(godine[j] == 0)
                {
                    continue;
                }
                else
                {
                    infoGodine[i] = Convert.ToString(godine[j]);
                    i++;
                }
            }

            for(int i = 0; i < infoGodine.Length; i++)
            {
                // Years below 10 get a leading zero, so 7 becomes C:\VINFO07\MAIN; only the first
                // character of ulazni is kept as the drive letter.
                if(Int32.Parse(infoGodine[i]) < 10 )
                {
                    infoGodine[i] = ulazni.Remove(1) + ":" + @"\VINFO0" + infoGodine[i] + @"\MAIN";
                }
                else
                {
                    infoGodine[i] = ulazni.Remove(1) + ":" + @"\VINFO" + infoGodine[i] + @"\MAIN";
                }
            }

            for(int i = 0; i < infoGodine.Length; i++)
            {
                if(Directory.Exists(infoGodine[i]))
                {
                    continue;
                }
                else if(Directory.Exists(infoGodine[i]) == false)
                {
                    // Missing folders are set to null rather than removed, and the shortcut loop
                    // skips the nulls.
                    infoGodine[i] = null;
                }
            }

            foreach (var putanja in infoGodine)
            {
                if (putanja != null)
                {
                    // Characters 8 and 9 of the path are the two-digit year, so C:\VINFO07\MAIN
                    // gives "Info 2007", which also names the .lnk file.
                    string nazivLnk = "Info 20" + putanja.Remove(10).Remove(0, 8);
                    Console.WriteLine(nazivLnk);

                    var wsh = new WshShell();
                    var shortcut = wsh.CreateShortcut(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\" + nazivLnk + ".lnk") as IWshShortcut;
                    string shortPath = TraziIzvrsniFajl.VFPputanja();
                    // Without the runtime the shortcut could start nothing, so it is not saved.
                    if (shortPath == null)
                    {
                        continue;
                    }

                    // Create the shortcut
                    shortcut.TargetPath = shortPath;
                    shortcut.IconLocation = icoPath;
                    shortcut.Arguments = "istart.fxp";
                    // The runtime gets istart.fxp as its argument and starts inside the year
                    // folder, so that file is looked up relative to it.
                    shortcut.WorkingDirectory = putanja;

                    // Save it
                    shortcut.Save();                    
                }
            }           
            
            Console.ReadLine();
        }
    }

    class TraziInfo
    {
        public static string vinfoPutanja = null;
        /// <summary>
        /// Holds the root names of ready drives in GetDrives order; only the first brojac entries
        /// are set.
        /// </summary>
        static string[] moguciVinfo = new string[30];

        public static void NadjiDiskove()
        {
            
            DriveInfo[] drajvovi = DriveInfo.GetDrives();

            int brojac = 0;

            //Trazi sve montiranje diskove u sistemu i snima u niz (moguciVinfo)
            foreach(DriveInfo d in drajvovi)
            {
                // Drives that are not ready, such as empty removable drives, are skipped.
                if(d.IsReady)
                {
                    moguciVinfo[brojac] = d.Name;
                    brojac = brojac + 1;
                }
            }

            NadjiVinfo(brojac);
        }

        static void NadjiVinfo(int brojParticija)   //brojac predstavlja broj eleemnata na nizu moguciVinfo[]
        {
            string[] putanjaVinfo = new string[brojParticija];

            for (int i = 0; i < brojParticija; i++)
            {
                putanjaVinfo[i] = moguciVinfo[i] + TekucaGodina();
            }
            

            //Iteriraj kroz niz putanjaVinfo[i], ukoliko postoji takav direktorijum, upisi u string vinfoPutanja
            foreach (var vinfo in putanjaVinfo)
            {
                // Each existing candidate overwrites the previous one, so if several drives have
                // the folder, the last in drive order wins.
                if (Directory.Exists(vinfo))
                {
                    vinfoPutanja = vinfo;
                }
            }

            if(vinfoPutanja == null)
            {
                Console.WriteLine("Nije pronadjen disk sa Info bazom! \nUnesite slovo diska na kome se nalazi Infosys folder (VINFOxx)");
                // The typed text is used as the drive letter without any check; entering C gives
                // C:\VINFOyy\MAIN.
                vinfoPutanja = Console.ReadLine() + @":\" + TekucaGodina();
            }
        }

        static string TekucaGodina()
        {
            // Keeps the last two digits of the year, so 2024 gives VINFO24\MAIN.
            string godinaString = (DateTime.Now.Year.ToString()).Remove(0, 2);
            return @"VINFO" + godinaString + @"\MAIN";
        }
    }


    class TraziIzvrsniFajl
    {
        static string PutanjaDoIzvrsnogFajla = null;
        /// <summary>
        /// Takes the first three characters, e.g. "C:\" from "C:\VINFO24\MAIN". It is read when the
        /// class is first used, so TraziInfo.vinfoPutanja must already be set, or Remove is called
        /// on null.
        /// </summary>
        static string vinfoDisk = TraziInfo.vinfoPutanja.Remove(3);

        /// <summary>
        /// Checks the data drive first, then syswow64, then system32, and returns the first path
        /// that exists.
        /// </summary>
        public static string VFPputanja()
        {
            if(File.Exists(vinfoDisk + @"\infosetup\VFPruntime\vfp9run.exe"))
            {
                PutanjaDoIzvrsnogFajla = vinfoDisk + @"\infosetup\VFPruntime\vfp9run.exe";
                return PutanjaDoIzvrsnogFajla;
            }
            else if(File.Exists(@"C:\windows\syswow64\vfp9run.exe"))
            {
                PutanjaDoIzvrsnogFajla = @"C:\windows\syswow64\vfp9run.exe";
                return PutanjaDoIzvrsnogFajla;
            }
            else if (File.Exists(@"C:\windows\system32\vfp9run.exe"))
            {
                PutanjaDoIzvrsnogFajla = @"C:\windows\system32\vfp9run.exe";
                return PutanjaDoIzvrsnogFajla;
            }
            else
            {
                Console.WriteLine("Nije pronadjen vfp9run.exe");
                // Returns null when no runtime is found, and then no shortcut is saved.
                return PutanjaDoIzvrsnogFajla;
            }
        }
    }
}
