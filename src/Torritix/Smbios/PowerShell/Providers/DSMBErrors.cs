/*
 * Maps numeric status codes from the firmware interface layer to messages a user can read.
 * DSMBErrorCodes covers warning codes that start at 10000. BiosIntfStatus covers interface results
 * from 0 to 20 and metadata XML results from 100 to 103. Each class has a static ToString(int)
 * that switches on the code and falls back to a generic text, so any int can be passed and a
 * string always comes back.
 */
using System;

namespace Torritix.Smbios.PowerShell.Providers
{
    /// <summary>
    /// The warning codes are consecutive offsets from DSMB_Warning_Error_base, so they run from
    /// 10000 to 10011. They never overlap the 0–103 range of BiosIntfStatus.
    /// </summary>
    class DSMBErrorCodes
    {
        //Wrapped Warning code mapppings
           public const int  DSMB_Warning_Error_base =  10000;
           /// <summary>
           /// Offset zero: DSMB_Sys_Pwd_Reqd has the same value as the base, 10000.
           /// </summary>
           public const int  DSMB_Sys_Pwd_Reqd =  DSMB_Warning_Error_base ;       /*Valid pswd required to change values */
           public const int  DSMB_Admin_Pwd_Reqd =  DSMB_Warning_Error_base + 1;  /*Admin Pwd Required*/ 
           public const int  DSMB_Invalid_Boot_No =  DSMB_Warning_Error_base + 2; /*Invalid Boot devicenos*/
           public const int  DSMB_Attr_Not_Exist =  DSMB_Warning_Error_base + 3;  /*Attribute does not exist*/
           public const int  DSMB_Inv_Attr_Val =  DSMB_Warning_Error_base + 4;    /*Invalid value entered for attribute */
           public const int  DSMB_No_DA_Tokens =  DSMB_Warning_Error_base + 5;    /*No DA Tm tokens present */
           public const int  DSMB_Sys_Admin_Err =  DSMB_Warning_Error_base + 6;   /* dual password*/
           public const int  DSMB_Admin_Rights =  DSMB_Warning_Error_base + 7;    /*Admin Only can change */
           public const int  DSMB_Dep_HAPI =  DSMB_Warning_Error_base + 8;         /*Dependency Error*/
           public const int  DSMB_Mismatch_Lib =  DSMB_Warning_Error_base + 9;     /*Incompatibility Lib Error*/
           public const int  DSMB_XML_Notload =  DSMB_Warning_Error_base + 10;     /*Xml Not loaded*/
           public const int  DSMB_XML_Parse_Er =  DSMB_Warning_Error_base + 11;    /*XMl parse Error*/



           /// <summary>
           /// Only six codes have a message of their own. For example, DSMB_Inv_Attr_Val is 10000 +
           /// 4 = 10004 and returns "Unsupported possible value on the system." The remaining
           /// codes, such as DSMB_Attr_Not_Exist (10003), DSMB_Admin_Rights (10007) and the two XML
           /// codes (10010 and 10011), reach the default.
           /// </summary>
           public static string  ToString(int iCode) {

               switch (iCode)
               {
                   case DSMB_Inv_Attr_Val:
                       return "Unsupported possible value on the system.";


                   case DSMB_Sys_Pwd_Reqd:
                       return "System password is required to change the setting. Use -Password to provide the password.";

                   case DSMB_Admin_Pwd_Reqd:
                       // Both password messages point to -Password, the option that
                       // PasswordParameter declares.
                       return "Admin password is required to change the setting. Use -Password to provide the password.";

                   case DSMB_Invalid_Boot_No:
                       return "Input order contains invalid device number. Aborting the operation.";

                  

                   case DSMB_Sys_Admin_Err:
                       return "In some machines if System password is set, you can't set Admin password.";


                   case  DSMB_No_DA_Tokens:
                       return "NO token found in DA structures in SMBIOS.";


                   // The default text says the error came before the BIOS interface ran, whatever
                   // the code was, including codes from outside this class.
                   default: 
                       return "Unknown error occured before BIOS interface could be invoked.";

               }
           }
    }

    /// <summary>
    /// SUCCESS and BASE_ERROR are both 0, and XML_Error_base and XML_SUCCESS are both 100. A switch
    /// can hold only one of each pair as a case label, and ToString uses SUCCESS.
    /// </summary>
    public class BiosIntfStatus
    {
        public const int BASE_ERROR = 0;
        public const int SUCCESS = 0;		/*SUCCESS*/
		public const int FAILURE = 1;		/*FAILURE*/
        public const int FUNCTION_ERROR = 2;              /*FUNCTION ERROR*/
        public const int FUNC_NOT_SUPPORTED = 3;          /*Function not Supported*/  
        public const int FUNC_NOT_EXECUTED =  4;          /*Function not executed*/   
        public const int OUTPUT_BUFF_FORMAT_ERR = 5;      /*Output buffer format error */
        public const int BUFFER_TOO_SMALL   =   6;        /*Buffer is too small*/     
        public const int INVALID_SECURITY_KEY =  7;      /*Invalid Security key  */   
        public const int	SYSTEM_BUSY = 8;                /*System is busy*/          
        public const int COM_FAILURE        =  9;       /*COM Initialization failure*/
        public const int	ACPI_DATA_ERR  = 	10;            /*ACPI DATA Error */ 
        public const int  NO_BIOS_TABLES    =  11;      /*BIOS mapping not available*/
        public const int AUTHENTICATION_ERROR = 12;    /*Authentication error*/        
        public const int PRIVILEGE_ERROR        = 13;  /*privilege error*/       
        public const int LOAD_LIB_ERROR         = 14;   /*Load Libs failed*/      
        public const int BIOS_COMM_ERROR        = 15;   /*BIOS not responsing error*/       
        public const int ACPI_NOT_SUPPORTED     = 16;   /*ACPI IS Not Supported*/   
        public const int NOT_PROCESSED               = 17;      /*BIOS not processing error*/       
        public const int ACCESS_DENIED       = 18;   /*BIOS Access Denied*/      
        public const int INVALID_PARAM       =  19;  /*BIOS Invalid Param*/      
        public const int ACCESS_FAILURE         = 20;       /*Set Attribute Failed */ 
        /// <summary>
        /// The XML statuses start at 100 so they stay clear of the interface statuses 0 to 20.
        /// </summary>
        public const int XML_Error_base            = 100;


        public const int XML_SUCCESS        =  100;
        public const int   LOAD_ERROR       =  101;
        public const int   PARSE_ERROR      =  102;
        public const int XML_FAILURE=      103;


        /// <summary>
        /// This is a static overload that takes an int, so it sits beside the inherited
        /// object.ToString() without replacing it. Codes with no case fall to the default. These
        /// include FUNCTION_ERROR (2), FUNC_NOT_EXECUTED (4), OUTPUT_BUFF_FORMAT_ERR (5),
        /// INVALID_SECURITY_KEY (7), SYSTEM_BUSY (8) and XML_SUCCESS (100). For example, 12 returns
        /// "Incorrect password provided!" and 8 returns "Unknown error occured during BIOS
        /// interface invocation."
        /// </summary>
        public static string ToString(int statuscode)
        {
            switch (statuscode)
            {
                case FUNC_NOT_SUPPORTED:
                    return "Unsupported BIOS function!";


                case SUCCESS:
                    return "SUCCESS.";

                case FAILURE:
                    return "FAILURE.";


                case COM_FAILURE:
                    return "COM Initialization failure!!";


                case ACPI_DATA_ERR:
                    return "Couldn't get ACPI Buffer Size!!";


                case NO_BIOS_TABLES:
                    return "Unable to get BIOS tables!!";
                
                case AUTHENTICATION_ERROR:
                    return "Incorrect password provided!";


                case PRIVILEGE_ERROR:
                    return "Please execute this program with \"Administrator\" privileges.";


                case LOAD_LIB_ERROR:
                    return "Dependent driver libraries for BIOS interface are missing.";

                case BIOS_COMM_ERROR:
                    return "PLDM Initialization failure.";

                case ACPI_NOT_SUPPORTED:
                    return "WMI-ACPI interface is unsupported on this platform.";

                case NOT_PROCESSED:
                    return "PLDM request not processed by BIOS.";

                case ACCESS_DENIED:
                    return "PLDM returning access denial, unable to modify attribute.";

                case INVALID_PARAM:
                    return "PLDM invalid parameter for Set operation";

                case BUFFER_TOO_SMALL:
                    return "PLDM Buffers are too small during set operation.";

                case ACCESS_FAILURE:
                    return "PLDM attributes could not be set.";


                case LOAD_ERROR:
                    return "Meta data file for SMBIOS could not be loaded.\n";


                case PARSE_ERROR:
                    return "Meta data file for SMBIOS could not be successfully parsed.";


                case XML_FAILURE:
                    return "Error with SMBIOS Meta data file.";


                // The default text is also what any negative code, or any code above 103, returns.
                default:
                    return "Unknown error occured during BIOS interface invocation.";

                
            }

        }
    }
}
