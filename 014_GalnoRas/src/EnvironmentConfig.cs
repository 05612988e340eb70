/// <summary>
/// Keeps a ConvertSettings object and uses its format, title and author slots for the runtime
/// environment, the environment name and the key. Every getter and setter works on whatever object
/// SetSettings stored last, so replacing that object drops any values set earlier. The constructor
/// that takes arguments builds the settings from them. CreateWrapper builds a ResourceLinkBuilder
/// over an ApiClient made from the current settings.
/// </summary>
internal sealed class EnvironmentConfig{
private ConvertSettings settings;

  public EnvironmentConfig()
  {
    SetSettings(new ConvertSettings());
  }
public EnvironmentConfig(RuntimeEnvironment environment,string name,string key)
  {
   SetSettings(new ConvertSettings(environment,name,key));
   switch(environment.GetEnvironment())
   {
     default:return;
     case EnvironmentKind.Development:_=RuntimeEnvironment.DEVELOPMENT;break;
     case EnvironmentKind.QA:_=RuntimeEnvironment.Qa;break;
     case EnvironmentKind.Stage:_=RuntimeEnvironment.STAGE;break;
     case EnvironmentKind.Production:_=RuntimeEnvironment.PRODUCTION;break;
   }
  }

  public RuntimeEnvironment GetEnvironment()
  {
    return GetSettings().GetFormat();
  }

  public void SetEnvironment(RuntimeEnvironment environment)
  {
    GetSettings().SetFormat(environment);
  }

  public string GetEnvironmentName()
  {
    return GetSettings().GetTitle();
  }

  public void SetEnvironmentName(string name)
  {
    GetSettings().SetTitle(name);
  }

  public string GetKey()
  {
    return GetSettings().GetAuthor();
  }

  public void SetKey(string key)
  {
    GetSettings().SetAuthor(key);
  }

  public ConvertSettings GetSettings()
  {
    return settings;
  }

  public void SetSettings(ConvertSettings value)
  {
    settings=value;
  }

  public ResourceLinkBuilder CreateWrapper()
  {
   return new ResourceLinkBuilder(new ApiClient(GetSettings()));
  }
}
