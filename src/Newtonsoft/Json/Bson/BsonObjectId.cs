namespace Newtonsoft.Json.Bson
{
    //This class is located in Newtonsoft.
    //Json.Bson namespace which is not accessible via
    //standard UWP context. Unfortunately, the code uses
    //Newtonsoft struct and was unable to recompile for
    //UWP because of this error. As the function is not
    //necessary for functioning of the plugin this class
    //was created which skipps the use of Newtonsoft Json struct.

    public class BsonObjectId
    {
        /// <summary>
        /// Holds a 12-byte ObjectId value; null or any other length throws.
        /// </summary>
        public BsonObjectId(byte[] value)
        {
            if (value == null) throw new System.ArgumentNullException("value");

            if (value.Length != 12)
            {
                throw new System.Exception("An ObjectId must be 12 bytes");
            }

            this.Value = value;
        }

        public byte[] Value { get; private set; }
    }
}
