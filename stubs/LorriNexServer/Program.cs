// Stand-in for the LorriNex server, which can't be had: POST /api/login checks the accounts of appsettings.json.
using System;
using System.Collections.Generic;
using LorriNex.Core.APIModels;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

var app = WebApplication.CreateBuilder(args).Build();
var accounts = app.Configuration.GetSection("Accounts").Get<Dictionary<string, string>>();

app.MapPost("/api/login", (LoginRequest request) =>
    accounts.TryGetValue(request.UserNameField ?? "", out var password) && password == request.PasswordField
        ? Results.Ok(new LoginResponse { Token = Guid.NewGuid().ToString("N") })
        : Results.Unauthorized());

app.Run();
