/*
 * Saves a Batch with BinaryFormatter to a file named Lic.dat in the process's current directory,
 * and reads it back. Store replaces the file each time. Get creates the file when it is missing
 * and returns a new Batch whenever deserialization fails, as it does for an empty file.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Mantra.DataObjects
{
    class Serialize
    {
        public static  void Store(Batch batch)
        {
            // FileMode.Create truncates any existing file, so a failed Serialize leaves the file
            // empty or partly written.
            FileStream fs = new FileStream(@"Lic.dat", FileMode.Create);

            // Construct a BinaryFormatter and use it 
            // to serialize the data to the stream.
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                formatter.Serialize(fs, batch);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                fs.Close();
            }
        }
        public static Batch Get()
        {
            FileStream fs = new FileStream(@"Lic.dat", FileMode.OpenOrCreate);

            BinaryFormatter formatter = new BinaryFormatter();
            Batch batch=new Batch();
            try
            {
                batch = (Batch)formatter.Deserialize(fs);
                return batch;
            }
            catch (Exception)
            {
                if (batch == null)
                {
                    batch = new Batch();
                }
                return batch; 
            }
            finally
            {
                fs.Close();
            }
        }
    }
}
