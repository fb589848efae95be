/*
 * Site type keys; GetErrMessg compares its argument with CNBLOGS.
 */
namespace WindowsFormsApplication1.StaticClassFiles {
    public static class BolgType {
        public static string CNBLOGS = "cnblogs";
        public static string CSDM = "csdn";
        public static string _51CTO = "51cto";
    }
}
