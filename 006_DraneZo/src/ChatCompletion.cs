using System;
using System.Collections.Generic;
using Newtonsoft.Json;
/// <summary>
/// Represents a complete chat completion response from the LLM API.
/// Maps to the OpenAI Chat Completions API response schema via JSON deserialization.
/// </summary>
internal sealed class ChatCompletion{private string id;private string obj;private long created;private string model;private List<ChoiceResult> choices;private TokenUsage usage;private string systemFingerprint;[JsonProperty("id")]public string Id { get { return id; } set { id = value; } }[JsonProperty("object")]public string Object { get { return obj; } set { obj = value; } }[JsonProperty("created")]public long Created { get { return created; } set { created = value; } }[JsonProperty("model")]public string Model { get { return model; } set { model = value; } }[JsonProperty("choices")]public List<ChoiceResult> Choices { get { return choices; } set { choices = value; } }[JsonProperty("usage")]public TokenUsage Usage { get { return usage; } set { usage = value; } }[JsonProperty("system_fingerprint")]public string SystemFingerprint { get { return systemFingerprint; } set { systemFingerprint = value; } }}
