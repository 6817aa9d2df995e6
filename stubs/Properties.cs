// Assembly attributes of the vendor stand-ins: the neutral texts are English.
[assembly: System.Resources.NeutralResourcesLanguage("en")]
