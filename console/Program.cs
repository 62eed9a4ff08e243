// The start, as a phone head would be: sets up the phone stand-in, registers the sign-in service,
// creates the app and hands it to the phone, which reads commands from standard input.
using System;
using GymAndPAapp;
using GymAndPAapp.ViewModels;
using Xamarin.Forms;

Phone.Phone.Init();
DependencyService.Register<IAuthenticationService, Phone.AuthenticationService>();
var phone = new Phone.Phone(new App());
Console.Write(phone.Screen());
string command;
while ((command = Console.ReadLine()) != null && command.Trim() != "quit")
{
    if (command.Trim() == "")
        continue;
    Console.WriteLine("> " + command);
    try
    {
        Console.Write(phone.Run(command));
    }
    catch (Exception e)
    {
        Console.WriteLine("The app stopped: " + (e.InnerException ?? e).Message);
        return 1;
    }
}
return 0;
