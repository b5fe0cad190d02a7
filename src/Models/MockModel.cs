/*
 * Fills caller-supplied ROM and EEPROM buffers from a CSV file chosen in a dialog. Load returns
 * true only when the dialog supplied a path and parsing finished. Access, I/O, format, overflow
 * and index errors are swallowed and give false, while other exceptions propagate. Parsing writes
 * into the arrays in place, so a failed load can leave them partly overwritten.
 */
using LensUtility.Frameworks;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace LensUtility.Models
{
    class MockModel
    {
        public bool Load(byte[] rom, byte[] e2p)
        {
            bool ret = false;

            // csvファイルをUIより取得
            CommonFileUtils.LoadWithDialog(
                StringDefines.FileFilter_Csv + StringDefines.FileFormat_Csv,
                (string path) =>
                {
                    try
                    {
                        // csvファイルより読み取り
                        loadMockDataFromCsv(path, rom, e2p);
                        ret = true;
                    }
                    catch (UnauthorizedAccessException)
                    {

                    }
                    catch (IOException)
                    {

                    }
                    catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is IndexOutOfRangeException)
                    {

                    }
                });

            return ret;
        }

        // csvファイルより値を代入
        private void loadMockDataFromCsv(string path, byte[] rom, byte[] e2p)
        {
            // The first non-blank line fills rom and the second fills e2p; later lines are
            // ignored, and end of file stops early. Each field writes the next index: a 0x prefix
            // means hex, a leading apostrophe stores the code of its next character, a leading
            // minus is parsed as a signed byte and stored as its two's complement, and anything
            // else is decimal. Empty fields are skipped without advancing. Example:
            // "0x1F,'A,-1,,7" writes 31, 65, 255, 7.
            using (StreamReader sr = new StreamReader(path))
            {
                int count = 0;
                byte[] table = null;

                while (true)
                {
                    string line = sr.ReadLine();
                    // Blank lines neither count as a table nor stop the loop.
                    if (line == "")
                    {
                        continue;
                    }
                    else if (line == null)
                    {
                        return;
                    }
                    Console.WriteLine(line);

                    if (count == 0)
                    {
                        table = rom;
                    }
                    else
                    {
                        table = e2p;
                    }

                    int j = 0;
                    foreach (string val in line.Split(','))
                    {
                        if (val.IndexOf("0x") == 0)
                        {
                            table[j++] = Convert.ToByte(val.Substring(2), 16);
                        }
                        else if (val.IndexOf("'") == 0)
                        {
                            table[j++] = Convert.ToByte(val[1]);
                        }
                        else if (val == "")
                        {
                        }
                        else
                        {
                            if (val.IndexOf("-") == 0)
                            {
                                table[j++] = (byte)Convert.ToSByte(val);
                            }
                            else
                            {
                                table[j++] = Convert.ToByte(val);
                            }
                        }
                    }

                    count++;

                    if (count >= 2)
                    {
                        break;
                    }
                    
                }
            }
        }
    }
}
